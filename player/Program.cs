// The game's start: does the Unity player's part. It loads MainMenu, then the level named by each
// Application.LoadLevel, runs the frames and hands the scripts the typed commands as the player's input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Commands
{
	static int written;

	public static void Main()
	{
		Host.builder = Levels.Build;
		Application.LoadLevel("MainMenu");
		Host.Frame();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			var answer = Run(line);
			foreach (var entry in Host.log.Skip(written))
				Console.WriteLine(entry);
			written = Host.log.Count;
			if (answer != null)
				Console.WriteLine(answer);
		}
	}

	/// <summary>Runs one command and at least one frame; gives back what to answer, or null.</summary>
	public static string Run(string line)
	{
		var words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return null;
		var values = words.Length > 1 ? words[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
		float Number(int i) => float.Parse(values[i], CultureInfo.InvariantCulture);
		string answer = null;
		int frames = 1;
		try
		{
			switch (words[0])
			{
				case "key": Host.Press(values[0]); break;
				case "axis": Host.Axis(values[0], Number(1)); break;
				case "point": Host.Mouse(Number(0), Number(1), false); break;
				case "click": Host.Mouse(Number(0), Number(1), true); break;
				case "type": Host.Type(words[1]); break;
				case "wait": frames = Math.Max(1, (int)Math.Round((values.Length > 0 ? Number(0) : 1) / 0.02f)); break;
				case "look": answer = Look(); break;
				case "speed": Speed(Number(0)); break;
				case "slip": Slip(Number(0)); break;
				case "ground": Ground(values[0]); break;
				case "touch": Touch(values[0]); break;
				default: return "unknown command: " + words[0];
			}
		}
		catch (IndexOutOfRangeException)
		{
			return "missing value: " + line;
		}
		catch (FormatException)
		{
			return "not a number: " + line;
		}
		catch (ArgumentException e)
		{
			return e.Message;
		}
		for (int i = 0; i < frames; i++)
			Host.Frame();
		return answer;
	}

	/// <summary>What the last frame drew: each GUI call, then the enabled GUITexts and GUITextures.</summary>
	static string Look() => string.Join("\n", Host.draws.Select(d => d.kind
		+ (d.rect.width > 0 ? $" {d.rect.x:0},{d.rect.y:0} {d.rect.width:0}x{d.rect.height:0}" : "")
		+ (d.angle != 0 ? $" turned {d.angle:0.#}" : "") + ": " + d.text?.Replace("\n", " | ")));

	static GameObject Find(string name) =>
		Host.scene.FirstOrDefault(g => g.name == name && g.active) ?? throw new ArgumentException("no object " + name + " here");

	static GameObject Car() =>
		Host.scene.FirstOrDefault(g => g.GetComponent<PlayerCar_Script>()) ?? throw new ArgumentException("no car here");

	// What Unity's physics would report, since it is not rebuilt.

	static void Speed(float metersPerSecond)
	{
		var car = Car();
		car.GetComponent<Rigidbody>().velocity = car.transform.forward * metersPerSecond;
		foreach (var wheel in car.GetComponent<PlayerCar_Script>().GetWheels())
			wheel.rpm = metersPerSecond / (2 * (float)Math.PI * wheel.radius) * 60;
	}

	static void Slip(float amount)
	{
		foreach (var wheel in Car().GetComponent<PlayerCar_Script>().GetWheels())
			wheel.groundHit = new WheelHit { point = wheel.transform.TransformPoint(wheel.center), sidewaysSlip = amount };
	}

	static WheelCollider[] GetWheels(this PlayerCar_Script car) => new[] { car.FrontLeftWheel, car.FrontRightWheel };

	static void Ground(string name)
	{
		var box = Find(name).GetComponent<Collider>();
		Car().transform.position = box.transform.position + box.center + Vector3.up * (box.size.y / 2 + 0.5f);
	}

	/// <summary>The car meets the object: a trigger tells both, any other collider tells the car.</summary>
	static void Touch(string name)
	{
		var other = Find(name).GetComponent<Collider>() ?? throw new ArgumentException(name + " has no collider");
		var own = Find("Collider2").GetComponent<Collider>();
		if (other.isTrigger)
		{
			Car().SendMessage("OnTriggerEnter", other);
			other.gameObject.SendMessage("OnTriggerEnter", own);
		}
		else
			Car().SendMessage("OnCollisionEnter", new Collision { collider = other, contacts = new[] { new ContactPoint { thisCollider = own } } });
	}
}
