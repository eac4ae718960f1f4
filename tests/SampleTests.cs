using System.Collections.Generic;
using CustomJoystick;
using Examples.Scenes.TouchpadCamera;
using UnityEngine;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Copy._2D;
using Xunit;

/// <summary>Jobs 24 and 25: the package samples and helper scripts, each on an object built as its
/// scene would hold it, driven by the input the host sets.</summary>
public class SampleTests
{
	// A rig as a scene holds one: a concrete rig on the root, Pivot under it, Camera under the pivot.
	class Rig : PivotBasedCameraRig
	{
		public Transform Cam { get { return m_Cam; } }
		public Transform Pivot { get { return m_Pivot; } }
	}

	static Camera MainCamera(Vector3 euler)
	{
		var cam = new GameObject("Main Camera").AddComponent<Camera>();
		cam.tag = "MainCamera";
		cam.transform.rotation = Quaternion.Euler(euler);
		return cam;
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + " got " + actual);
	}

	[Theory]
	[InlineData(0f, 1f, 1f, 0f, 90f)]      // straight up the stick: the camera's forward, turned right with it, one unit a second despite its pitch
	[InlineData(1f, 1f, 0f, 1f, 0f)]       // a tie keeps the earlier entry: forward
	[InlineData(-1f, 0.5f, -1f, 0f, 0f)]   // mostly left snaps to left
	[InlineData(0.2f, -0.9f, 0f, -1f, 0f)]
	public void FourWayController_SnapsTheStickToOneAxis(float h, float v, float x, float z, float yaw)
	{
		EngineHost.Reset();
		MainCamera(new Vector3(45f, yaw, 0f));
		var board = new GameObject("Target").AddComponent<FourWayController>();
		Input.SetAxis("Horizontal", h);
		Input.SetAxis("Vertical", v);
		EngineHost.RunSeconds(1f);
		Near(new Vector3(x, 0f, z), board.transform.position);
		Assert.Empty(EngineHost.Log);
	}

	[Fact]
	public void ThirdPersonAndTouchpadCamera_FollowTheStick()
	{
		EngineHost.Reset();
		// Behind the character, looking down 30 degrees along +x: pushing up walks along +x at MovementSpeed (10).
		MainCamera(new Vector3(30f, 90f, 0f));
		var hero = new GameObject("Hero").AddComponent<ThidPersonExampleController>();
		var origin = new GameObject("Origin");
		new GameObject("Touchpad").AddComponent<RotateCamera>().OriginTransform = origin.transform;

		Input.SetAxis("Vertical", 1f);
		EngineHost.RunSeconds(1f);
		Near(new Vector3(10f, 0f, 0f), new Vector3(hero.transform.position.x, 0f, hero.transform.position.z));
		Assert.True(hero.transform.position.y < -9f, "gravity holds it down");
		Near(Vector3.right, hero.transform.forward);
		Assert.Equal(0f, origin.transform.eulerAngles.y, 3);

		// Released: it keeps its facing and only falls; the touchpad turns the origin 15 degrees a second.
		Input.SetAxis("Vertical", 0f);
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(10f, hero.transform.position.x, 3);
		Near(Vector3.right, hero.transform.forward);
		Input.SetAxis("Horizontal", 1f);
		EngineHost.RunSeconds(2f);
		Assert.Equal(30f, origin.transform.eulerAngles.y, 2);
		Assert.Empty(EngineHost.Log);
	}

	[Fact]
	public void Platformer2D_RunsByTheStick_RestarterAnswersOnlyThePlayer()
	{
		EngineHost.Reset();
		var runner = new GameObject("CharacterRobotBoy").AddComponent<Platformer2DUserControl>();
		Assert.NotNull(runner.GetComponent<PlatformerCharacter2D>());
		Input.SetAxis("Horizontal", -0.5f);
		EngineHost.RunSeconds(1f);
		Assert.Equal(-5f, runner.transform.position.x, 2);

		// One Jump press, one jump: up from its ground and back to rest on it, held down or not.
		Input.SetButton("Jump", true);
		EngineHost.RunSeconds(0.5f);
		Assert.True(runner.transform.position.y > 3f);
		EngineHost.RunSeconds(2f);
		Assert.Equal(0f, runner.transform.position.y);
		EngineHost.RunSeconds(1f);
		Assert.Equal(0f, runner.transform.position.y);

		var killZone = new GameObject("KillZone").AddComponent<Restarter>();
		var enemy = new GameObject("Enemy").AddComponent<Collider2D>();
		var player = new GameObject("Player").AddComponent<Collider2D>();
		player.tag = "Player";
		killZone.SendMessage("OnTriggerEnter2D", enemy);
		Assert.DoesNotContain("LevelLoadRestart", EngineHost.Log);
		killZone.SendMessage("OnTriggerEnter2D", player);
		Assert.Equal(new List<string> { "LevelLoadRestart" }, EngineHost.Log);
	}

	[Fact]
	public void SimpleControllerAndMover_MoveByKeysAndClock()
	{
		EngineHost.Reset();
		var box = new GameObject("Box").AddComponent<SimpleController>();
		var mover = new GameObject("Mover").AddComponent<MB_ExampleMover>();
		mover.axis = 1;
		Input.SetKey(KeyCode.UpArrow, true);
		Input.SetKey(KeyCode.RightArrow, true);
		EngineHost.RunSeconds(1f);
		Near(new Vector3(3f, 0f, 3f), box.transform.position);
		Near(new Vector3(5f, 5f * Mathf.Sin(1f), 5f), mover.transform.position);

		Input.SetKey(KeyCode.UpArrow, false);
		Input.SetKey(KeyCode.RightArrow, false);
		Input.SetKey(KeyCode.DownArrow, true);
		Input.SetKey(KeyCode.LeftArrow, true);
		EngineHost.RunSeconds(2f);
		Near(new Vector3(-3f, 0f, -3f), box.transform.position);
		Near(new Vector3(5f, 5f * Mathf.Sin(3f), 5f), mover.transform.position);
	}

	[Fact]
	public void DescriptionLabels_AreShownEachFrameWhileTheirObjectIsActive()
	{
		EngineHost.Reset();
		var label = new GameObject("Description").AddComponent<MB_ExampleSkinnedMeshDescription>();
		EngineHost.Frame();
		Assert.Single(EngineHost.GuiLabels);
		Assert.StartsWith("Mesh Renderer objects have been baked into a skinned mesh.", EngineHost.GuiLabels[0]);
		label.gameObject.SetActive(false);
		EngineHost.Frame();
		Assert.Empty(EngineHost.GuiLabels);
	}

	[Fact]
	public void HelperScripts_SetUpTheirObjects()
	{
		EngineHost.Reset();
		// Shuriken fix: the children's emission is held for a frame, then all restart together.
		var fx = new GameObject("CFX_Explosion");
		var sparks = new GameObject("Sparks");
		sparks.transform.SetParent(fx.transform);
		var systems = new[] { fx.AddComponent<ParticleSystem>(), sparks.AddComponent<ParticleSystem>() };
		fx.AddComponent<CFX_ShurikenThreadFix>();
		Assert.All(systems, ps => Assert.False(ps.enableEmission || ps.isPlaying));

		// Waypoints: the children in hierarchy order, replacing what the list held.
		var route = new GameObject("WayPoints");
		var points = new List<Transform>();
		for (int i = 0; i < 3; i++)
		{
			points.Add(new GameObject("P" + i).transform);
			points[i].SetParent(route.transform);
		}
		route.AddComponent<WaypointGroup>().wayPoints.Add(fx.transform);

		// Camera rig: Rig > Pivot > Camera.
		var rig = new GameObject("CameraRig");
		var pivot = new GameObject("Pivot").transform;
		pivot.SetParent(rig.transform);
		var cam = new GameObject("Camera").AddComponent<Camera>();
		cam.transform.SetParent(pivot);
		var camRig = rig.AddComponent<Rig>();

		// Orientation copies the player's pose once.
		var player = new GameObject("Player");
		player.transform.position = new Vector3(1f, 2f, 3f);
		player.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		var marker = new GameObject("Orientation").AddComponent<PlayerOrientation>();
		marker.fpsplayer = player.transform;

		var stray = new GameObject("leveli");
		stray.AddComponent<leveli>();

		EngineHost.Frame();
		Assert.All(systems, ps => Assert.True(ps.enableEmission && ps.isPlaying));
		Assert.Equal(points, route.GetComponent<WaypointGroup>().wayPoints);
		Assert.Same(cam.transform, camRig.Cam);
		Assert.Same(pivot, camRig.Pivot);
		Near(player.transform.position, marker.transform.position);
		Near(player.transform.forward, marker.transform.forward);
		Assert.True(stray == null, "leveli removes its object");

		player.transform.position = Vector3.zero;
		EngineHost.Frame();
		Near(new Vector3(1f, 2f, 3f), marker.transform.position);
		Assert.Empty(EngineHost.Log);
	}
}
