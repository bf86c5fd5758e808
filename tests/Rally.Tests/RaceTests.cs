/*
 * Drives the race level pista1 through its intro, countdown, driving, penalties and pause, using
 * Game's command strings, and checks the scripts' fields, the recorded draws and the log. Race()
 * skips the first 7 s, so most tests begin with the car already controllable. Commands such as
 * speed, ground, touch and slip set the car's state directly, so each assertion isolates one
 * script's reaction to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class RaceTests
{
	[Fact]
	public void IntroPosesThenTheCameraFollowsTheCar()
	{
		Load("pista1");
		var intro = Get<CameraStart>();
		var camera = intro.transform;
		// Cumulative times: the camera sits on pose 0 at 0.02 s, then takes the rotations of poses
		// 1, 2 and 3 at 1.52, 2.32 and 3.12 s. At 3.94 s it hands over to the follow camera (SCC)
		// at offset (0, 3.5, -6) and turns its own script off.
		Do("wait 0.02");
		Assert.Equal(intro.target[0].position, camera.position);
		foreach (int pose in new[] { 1, 2, 3 })
		{
			Do(pose == 1 ? "wait 1.5" : "wait 0.8");
			Assert.Equal(intro.target[pose].rotation, camera.rotation);
		}
		Assert.False(intro.SCC.enabled);
		Do("wait 0.8", "wait 0.02");
		Assert.True(intro.SCC.enabled);
		Assert.False(intro.enabled);
		Assert.Equal(new Vector3(0, 3.5f, -6), camera.position);
	}

	[Fact]
	public void CarBodyThenCountdownThenTheRaceStarts()
	{
		Load("pista1");
		var hud = Get<ScreenHUD>();
		var car = Get<PlayerCar_Script>();
		// The car body appears between 0.4 and 0.6 s.
		Do("wait 0.4");
		Assert.False(hud.Carros[0].active);
		Do("wait 0.2");
		Assert.True(hud.Carros[0].active);
		var countdown = new List<float>();
		// The frames are stepped one by one so that each position of the countdown texture is
		// seen. By frame 200 the wheels are held with 900 brake torque and no motor torque.
		for (int frame = 0; frame < 320; frame++)
		{
			Host.Frame();
			var drawn = Host.draws.FirstOrDefault(d => d.text == "Countdown");
			if (drawn != null && !countdown.Contains(drawn.rect.x))
				countdown.Add(drawn.rect.x);
			if (frame == 200)
				Assert.Equal((900f, 0f), (car.FrontLeftWheel.brakeTorque, car.FrontLeftWheel.motorTorque));
		}
		// Blank, then the frames 3, 2, 1 and GO of the countdown texture in its 256-pixel window at x = 180.
		Assert.Equal(new[] { 436f, 180, -76, -332, -588 }, countdown);
		Assert.Equal(new[] { "sound beep", "sound beep", "sound beep", "sound go" }, Host.log.Where(l => l is "sound beep" or "sound go"));
		// After GO, full throttle gives 600 / 4.31 motor torque and the HUD clock runs. The music
		// starts once.
		Do("wait 0.5", "axis Vertical 1");
		Assert.NotEqual("00:00:000", HudTime());
		Assert.Equal(600 / 4.31f, car.FrontLeftWheel.motorTorque);
		Do("wait 1");
		Assert.Single(Host.log, "sound music");
	}

	[Fact]
	public void ThrottleSpeedSteeringBrakesAndReverse()
	{
		Race();
		var car = Get<PlayerCar_Script>();
		var brakeLight = Get<BrakeLightON>().light;
		// Speed 25 shows as 100 on the HUD in gear "1", and the needle angle is the wheel rpm ×
		// 4.31 / 40.
		Do("axis Vertical 1", "speed 25", "wait 0.04");
		Assert.Equal(600 / 4.31f, car.FrontRightWheel.motorTorque);
		Assert.Equal(100, ScreenHUD.speed);
		Assert.Equal("1", ScreenHUD.shift);
		Assert.Equal(car.FrontLeftWheel.rpm * 4.31f / 40, ScreenHUD.angle1);
		// Full left steering gives -6° at speed 25 but -5° at speed 100.
		Do("axis Horizontal -1");
		Assert.Equal(-6, car.FrontLeftWheel.steerAngle);
		Do("speed 100", "wait 0.04");
		Assert.Equal(-5, car.FrontLeftWheel.steerAngle);
		Assert.Equal(0.9f, brakeLight.intensity);
		// Braking while turning brakes only the front-left wheel (600 vs 0). Straight braking
		// gives 800 on both. Either way the light turns red at intensity 6, up from 0.9.
		Do("axis Vertical -1");
		Assert.Equal((600, 0), (car.FrontLeftWheel.brakeTorque, car.FrontRightWheel.brakeTorque));
		Assert.True(PlayerCar_Script.BrakesOn);
		Assert.Equal((Color.red, 6f), (brakeLight.color, brakeLight.intensity));
		Do("axis Horizontal 0");
		Assert.Equal((800, 800), (car.FrontLeftWheel.brakeTorque, car.FrontRightWheel.brakeTorque));
		// Negative speed shows R and turns the brake light white.
		Do("speed -5", "wait 0.04");
		Assert.Equal("R", ScreenHUD.shift);
		Assert.Equal(Color.white, brakeLight.color);
	}

	[Fact]
	public void ShiftGears_UpAtMaxRpmDownAtMinRpmElseKeepsTheGear()
	{
		Race();
		var car = Get<PlayerCar_Script>();
		// Each check moves at most one gear: 40 shifts up to 1, 15 shifts back to 0, and 400
		// straight after leaves 0 unchanged.
		Do("speed 40", "wait 0.04");
		Assert.Equal(1, car.CurrentGear);
		Do("speed 15", "wait 0.04");
		Assert.Equal(0, car.CurrentGear);
		Do("speed 400", "wait 0.04");
		Assert.Equal(0, car.CurrentGear);
	}

	[Fact]
	public void RoadDropsChecksOffRoadGraysThenRespawns()
	{
		Race();
		var car = Get<PlayerCar_Script>().transform;
		var effect = Get<GrayscaleEffect>();
		Do("ground Grass");
		var oldCheck = Find("check");
		// A new check object appears between 0.38 and 0.40 s on the road.
		Do("ground Road", "wait 0.38");
		Assert.Same(oldCheck, Find("check"));
		Do("wait 0.02");
		var check = Find("check");
		Assert.NotSame(oldCheck, check);
		// After 2.38 s on grass at speed 20 the grayscale effect starts at ramp -0.01. After 1.6 s
		// more the car is put back on the check with zero velocity and the effect is reset.
		Do("ground Grass", "speed 20", "wait 2.36");
		Assert.False(effect.enabled);
		Do("wait 0.02");
		Assert.True(effect.enabled);
		Assert.Equal(-0.01f, effect.rampOffset);
		Do("wait 1.58");
		Assert.NotEqual(check.transform.position, car.position);
		Do("wait 0.02");
		Assert.Equal(check.transform.position, car.position);
		Assert.Equal(new Vector3(0, 0, 0), car.gameObject.GetComponent<Rigidbody>().velocity);
		Assert.Equal((false, 0f), (effect.enabled, effect.rampOffset));

		// Water plays a splash and respawns the car after between 0.9 and 1.0 s.
		Do("wait 0.02", "ground Grass", "touch Water", "wait 0.9");
		Assert.Contains("sound splash", Host.log);
		Assert.NotEqual(check.transform.position, car.position);
		Do("wait 0.1");
		Assert.Equal(check.transform.position, car.position);
	}

	[Fact]
	public void ConeAddsThreeSecondsAndAPassingPenaltyMarker()
	{
		Race();
		float startTime = ScreenHUD.startTime;
		Assert.Matches(@"^00:00:\d{3}$", HudTime());
		// The 3 s penalty is added by moving startTime 3 s earlier, so the HUD clock jumps from
		// 00:00 to 00:03. The marker lasts between 0.98 and 1.0 s. Grass only plays the crash
		// sound and adds no time.
		Do("touch Cone", "wait 0.02");
		Assert.Equal(startTime - 3, ScreenHUD.startTime);
		Assert.Matches(@"^00:03:\d{3}$", HudTime());
		Assert.Contains("sound cone", Host.log);
		var marker = Host.scene.Single(g => g.name == "Penalty" && g.active);
		Do("wait 0.96");
		Assert.True(marker);
		Do("wait 0.02");
		Assert.False(marker);
		Do("touch Grass");
		Assert.Equal("sound crash", Host.log.Last());
		Assert.Equal(startTime - 3, ScreenHUD.startTime);
	}

	[Fact]
	public void WheelsSitOnTheGroundSpinSteerAndSqueal()
	{
		Race();
		var wheel = Get<WheelSound>();
		// At speed 25 with steering 1 the wheel rests at height 0.4. It turns on every frame, and
		// its axle's z equals -sin 6°, the steer angle.
		Do("speed 25", "axis Horizontal 1", "wait 0.04");
		Assert.Equal(0.4f, wheel.transform.position.y, 4);
		var turned = wheel.transform.rotation;
		Do("wait 0.02");
		Assert.NotEqual(turned, wheel.transform.rotation);
		var axle = wheel.transform.rotation * new Vector3(1, 0, 0);
		Assert.Equal(-Math.Sin(6 * Math.PI / 180), axle.z, 4);
		// Raising the collider to 50 puts the wheel at 49.8, 0.2 below it.
		wheel.CorrespondingCollider.transform.position = new Vector3(0, 50, 0);
		Do("wait 0.02");
		Assert.Equal(49.8f, wheel.transform.position.y, 4);

		// A slip of 3 starts the squeal at 0.05 and lays a skid mark. After 1 s the volume is 0.8
		// to 0.85, and a slip of 0 lowers it by 0.1 per step.
		Do("slip 3");
		Assert.Equal(0.05f, wheel.audio.volume, 4);
		Assert.Contains(Host.scene, g => g.name == "SkidMark" && g.active);
		Do("wait 1");
		Assert.InRange(wheel.audio.volume, 0.8f, 0.85f);
		float squeal = wheel.audio.volume;
		Do("slip 0");
		Assert.Equal(squeal - 0.1f, wheel.audio.volume, 4);
	}

	[Fact]
	public void PauseStopsGameTimeUntilResumeOrExit()
	{
		Race();
		// While paused, Time.time does not move. The button at (200, 330) resumes with timeScale
		// 1, and the one at (350, 330) loads the menu, also with timeScale back at 1.
		Do("key p", "wait 0.02");
		Assert.Contains("Paused", Drawn("Label"));
		float time = Time.time;
		Do("wait 1");
		Assert.Equal(time, Time.time);
		Do("click 200 330");
		Assert.Equal((0, 1f), (ScreenHUD.HUDWindow, Time.timeScale));
		Do("key escape", "wait 0.02", "click 350 330");
		Assert.Equal("level MainMenu", Host.log.Last());
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TriggerSpawnsItsObjectAtItsPoseAndGoes()
	{
		Load("pista1");
		var trigger = Find("Trigger");
		var at = trigger.GetComponent<ActivateTrigger>().positionOBJ;
		// The trigger's spawn is checked in the same step. The spawn copies positionOBJ's pose and
		// the trigger object is destroyed.
		trigger.SendMessage("OnTriggerEnter");
		var spawned = Find("Mover").transform;
		Assert.Equal((at.position, at.rotation), (spawned.position, spawned.rotation));
		Assert.False(trigger);
	}

	[Fact]
	public void SpawnedObjectMovesLeftAndGoesTenSecondsAfterAutoDesT()
	{
		Load("pista1");
		Do("touch Trigger");
		var mover = Find("Mover");
		float x = mover.transform.position.x;
		// The mover travels 2 units left in 0.1 s. After AutoDesT it survives 9.98 s and is gone
		// at 10 s.
		Do("wait 0.1");
		Assert.Equal(x - 2, mover.transform.position.x, 4);
		mover.SendMessage("AutoDesT");
		Do("wait 9.98");
		Assert.True(mover);
		Do("wait 0.02");
		Assert.False(mover);
	}

	[Fact]
	public void LetterWheelStepsThroughThirtySixSignsAndWraps()
	{
		Load("pista1");
		var hud = Get<ScreenHUD>();
		// The second argument picks the direction: 1 steps back from 0 and wraps to 35, while 0
		// steps forward, from 0 to 1 and from 35 round to 0.
		hud.buttonT(0, 1);
		hud.buttonT(1, 0);
		hud.HUDString[2] = 35;
		hud.buttonT(2, 0);
		Assert.Equal(new[] { 35, 1, 0 }, hud.HUDString[..3]);
	}
}
