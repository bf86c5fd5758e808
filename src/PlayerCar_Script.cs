/*
 * Drives a front-wheel car from Input axes and feeds static and ScreenHUD fields that other
 * scripts read. Update sets torque, brakes and steering, and it shifts gears through ShiftGears.
 * It also tracks time off Road: a grayscale effect appears after 120 frames, and crashed respawns
 * the car after 200. crashed, the Water trigger and finishTrack turn control on or off through the
 * static controlable. respawn comes from the root object named check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PlayerCar_Script : MonoBehaviour
{
	public WheelCollider FrontLeftWheel;

	public WheelCollider FrontRightWheel;

	public float[] GearRatio;

	public int CurrentGear;

	public float EngineTorque = 600f;

	public float MaxEngineRPM = 3000f;

	public float MinEngineRPM = 1000f;

	/// <summary>
	/// Shared static, false from Start until crashed sets it. While it is false, both wheels are
	/// held at brake torque 900.
	/// </summary>
	[NonSerialized]
	public static bool controlable = true;

	private bool crash;

	private bool ontheroad = true;

	private float EngineRPM;

	private int Brakes;

	private float stearing = 30f;

	private float stearingCom;

	[NonSerialized]
	public static int speedCar;

	/// <summary>
	/// Read by BrakeLightON each frame.
	/// </summary>
	[NonSerialized]
	public static bool BrakesOn;

	/// <summary>
	/// Frames spent off Road, reset on each Road hit.
	/// </summary>
	private int contagem;

	/// <summary>
	/// Last root object named check found, used by crashed as the respawn point.
	/// </summary>
	private Transform respawn;

	public Transform target;

	public int StearingCar = 2;

	public AudioClip waterSound;

	/// <summary>
	/// The GrayscaleEffect component, set through late-bound property calls.
	/// </summary>
	public object cam;

	public virtual void Start()
	{
		// centerOfMass is a struct, so it is copied, edited and assigned back to move it down to y
		// = −1.5.
		Vector3 centerOfMass = rigidbody.centerOfMass;
		centerOfMass.y = -1.5f;
		rigidbody.centerOfMass = centerOfMass;
		controlable = false;
		StartCoroutine_Auto(AudioControler());
		cam = Camera.mainCamera.GetComponent("GrayscaleEffect");
	}

	public virtual IEnumerator AudioControler()
	{
		yield return new WaitForSeconds(1);
		audio.loop = true;
		audio.Play();
	}

	public virtual void Update()
	{
		// Opens HUD window 3 even while the car is not controllable.
		if (Input.GetKeyDown("p") || Input.GetKeyDown("escape"))
		{
			ScreenHUD.HUDWindow = 3;
		}
		if (controlable)
		{
			rigidbody.mass = 1600;
			RaycastHit hitInfo = default(RaycastHit);
			// The off-road logic runs only while HUDWindow is 0, using a 10-unit ray down from
			// target.
			if (Physics.Raycast(target.position, -Vector3.up, out hitInfo, 10) && ScreenHUD.HUDWindow == 0)
			{
				if (hitInfo.transform.name == "Road")
				{
					ontheroad = true;
					RuntimeServices.SetProperty(cam, "enabled", false);
					RuntimeServices.SetProperty(cam, "rampOffset", 0);
					contagem = 0;
				}
				else
				{
					ontheroad = false;
					contagem += 1;
					// After 120 off-road frames, the grayscale effect turns on and its rampOffset
					// drops by 0.01 each frame.
					if (contagem > 120)
					{
						RuntimeServices.SetProperty(cam, "enabled", true);
						RuntimeServices.SetProperty(
							cam,
							"rampOffset",
							RuntimeServices.InvokeBinaryOperator(
								"op_Subtraction",
								UnityRuntimeServices.GetProperty(cam, "rampOffset"),
								0.01f));
					}
					// While rolling forward off road, a backward force slows the car.
					if (FrontLeftWheel.rpm > 0 && rigidbody.drag > 0.04f && FrontLeftWheel.isGrounded)
					{
						rigidbody.AddRelativeForce(Vector3.forward * -25000);
					}
				}
			}
			// Drag grows with speed, e.g. at 25 m/s drag is 0.1, speedCar 10 and HUD speed 100.
			// With StearingCar 2, stearingCom is 10/2 = 5 by integer division, so stearing is 30/5
			// = 6.
			rigidbody.drag = rigidbody.velocity.magnitude / 250;
			speedCar = (int) (rigidbody.drag * 100);
			stearingCom = speedCar / StearingCar;
			ScreenHUD.speed = (int) (rigidbody.drag * 1000);
			// When stearingCom is 0, e.g. speedCar 1 / 2 = 0, stearing keeps its previous value.
			if (stearingCom > 0)
			{
				stearing = 30 / stearingCom;
				if (stearing < 5)
				{
					stearing = 5;
				}
			}
			// Average front wheel rpm times the gear ratio. The needle angle updates only below
			// 8000, e.g. 4000 gives 100.
			EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2 * GearRatio[CurrentGear];
			if (EngineRPM < 8000)
			{
				ScreenHUD.angle1 = Mathf.Abs(EngineRPM / 40);
			}
			if (FrontRightWheel.rpm > 0)
			{
				ScreenHUD.shift = (CurrentGear + 1).ToString();
			}
			else
			{
				ScreenHUD.shift = "R";
			}
			ShiftGears();
			// E.g. angle1 100 gives pitch 1.59, capped at 2.5.
			audio.pitch = Mathf.Abs(ScreenHUD.angle1 / 170) + 1;
			if (audio.pitch > 2.5f)
			{
				audio.pitch = 2.5f;
			}
			FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * Input.GetAxis("Vertical");
			FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * Input.GetAxis("Vertical");
			// Negative when input opposes the wheel spin, e.g. rolling forward while pressing
			// back. The steered-side wheel then brakes at 600, or both brake at 800 when steering
			// is centred.
			Brakes = (int) ((FrontLeftWheel.rpm + FrontRightWheel.rpm) * Input.GetAxis("Vertical"));
			if (Brakes < 0)
			{
				if (Input.GetAxis("Horizontal") < 0)
				{
					FrontLeftWheel.brakeTorque = 600;
				}
				if (Input.GetAxis("Horizontal") > 0)
				{
					FrontRightWheel.brakeTorque = 600;
				}
				if (Input.GetAxis("Horizontal") == 0)
				{
					FrontRightWheel.brakeTorque = 800;
					FrontLeftWheel.brakeTorque = 800;
				}
				BrakesOn = true;
			}
			else
			{
				BrakesOn = false;
				FrontLeftWheel.brakeTorque = 0;
				FrontRightWheel.brakeTorque = 0;
			}
			FrontLeftWheel.steerAngle = stearing * Input.GetAxis("Horizontal");
			FrontRightWheel.steerAngle = stearing * Input.GetAxis("Horizontal");
			// After 200 off-road frames, the car respawns at the last check.
			if (contagem > 200 && !ontheroad && ScreenHUD.HUDWindow == 0)
			{
				ontheroad = true;
				crashed();
			}
			// The leading slash makes Find search only root objects named check.
			if (transform.Find("/check"))
			{
				respawn = transform.Find("/check");
			}
		}
		else
		{
			FrontRightWheel.brakeTorque = 900;
			FrontLeftWheel.brakeTorque = 900;
		}
		// Runs even without control: while rolling backward, a forward push is applied.
		if (FrontLeftWheel.rpm < 0 && rigidbody.drag > 0.04f && FrontLeftWheel.isGrounded)
		{
			rigidbody.AddRelativeForce(Vector3.forward * 25000);
		}
	}

	/// <summary>
	/// Above MaxEngineRPM, picks the lowest gear whose ratio keeps left wheel rpm × ratio under the
	/// maximum. Below MinEngineRPM, picks the highest gear above the minimum. If none fits, the
	/// gear is kept. E.g. ratios {4, 2, 1}, rpm 1000 and max 3000 give gear 1.
	/// </summary>
	public virtual void ShiftGears()
	{
		int currentGear;
		if (EngineRPM >= MaxEngineRPM)
		{
			currentGear = CurrentGear;
			for (int i = 0; i < GearRatio.Length; i++)
			{
				if (FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM)
				{
					currentGear = i;
					break;
				}
			}
			CurrentGear = currentGear;
		}
		if (EngineRPM <= MinEngineRPM)
		{
			currentGear = CurrentGear;
			for (int j = GearRatio.Length - 1; j >= 0; j--)
			{
				if (FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM)
				{
					currentGear = j;
					break;
				}
			}
			CurrentGear = currentGear;
		}
	}

	/// <summary>
	/// Water plays a sound and respawns the car after 1 s. FinishTrigger starts finishTrack.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter(Collider other)
	{
		if (other.name == "Water")
		{
			audio.PlayOneShot(waterSound);
			yield return new WaitForSeconds(1);
			crashed();
		}
		if (other.name == "FinishTrigger")
		{
			StartCoroutine_Auto(finishTrack());
		}
	}

	/// <summary>
	/// Stops control and the timer, then lowers pitch by 0.01 per frame until it is 1 or below
	/// before showing HUD window 1. From 2.5 this takes 150 frames.
	/// </summary>
	public virtual IEnumerator finishTrack()
	{
		controlable = false;
		ScreenHUD.StopTimer();
		while (audio.pitch > 1)
		{
			audio.pitch = audio.pitch - 0.01f;
			yield return null;
		}
		ScreenHUD.HUDWindow = 1;
	}

	/// <summary>
	/// Requires respawn to be set. It zeroes velocity, moves the car to the check, clears the
	/// grayscale effect and returns control.
	/// </summary>
	public virtual void crashed()
	{
		rigidbody.velocity = new Vector3(0, 0, 0);
		transform.position = respawn.position;
		transform.rotation = respawn.rotation;
		RuntimeServices.SetProperty(cam, "enabled", false);
		RuntimeServices.SetProperty(cam, "rampOffset", 0);
		crash = false;
		controlable = true;
	}
}
