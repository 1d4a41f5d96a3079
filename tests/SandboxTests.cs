/*
 * Drives the sandbox scene end to end. Each test shows a tracking card and reads the spawned tank
 * or car through scene paths. It then feeds joystick drags, fire clicks or direct component calls,
 * and checks positions, angles, texture offsets, shells and logged sounds. Place, Scroll, Shells
 * and FirePosition are shared lookups built from the path constants, so renaming a prefab child
 * breaks every test that uses them. Some tests call the tank's behaviours directly to pin exact
 * numbers that the drag-based tests only bound with ranges.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Example;
using Renlelor.Academy;
using Renlelor.Common;
using Renlelor.Town.Programs;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SandboxTests
    {
        const string Tank = "Card0/Tank(Clone)";
        /// <summary>
        /// A barrel index is appended to this prefix, so Gun + "0" resolves to Tank +
        /// "/Turret/Barrel/Barrel0".
        /// </summary>
        const string Gun = Tank + "/Turret/Barrel/Barrel";
        const string Left = "Sandbox/InputManager/JoystickLeft";
        const string Right = "Sandbox/InputManager/JoystickRight";
        const string Fire = "Sandbox/InputManager/Fire";

        /// <summary>
        /// Loads the sandbox and shows card N to the camera; returns the model placed on it.
        /// </summary>
        static Transform Place(int card)
        {
            // Any card other than 0 looks up the car under Card1, and one frame runs between
            // showing the card and the lookup.
            App.Load(SceneName.Sandbox);
            Host.Card(card);
            App.Frames(1);
            return Host.Find(card == 0 ? Tank : "Card1/Car(Clone)").transform;
        }

        static float Scroll(string track)
        {
            // Callers take the difference of this vertical texture offset before and after an
            // input, since only the change is asserted.
            return Host.Find(Tank + "/" + track).GetComponent<MeshRenderer>().sharedMaterial.mainTextureOffset.y;
        }

        static Vector3[] Shells()
        {
            // The order follows Host.All(), and callers compare whole arrays, so the expected
            // arrays also fix which shell comes first.
            return Host.All().Where(o => o.name == "Shell(Clone)").Select(o => o.transform.position).ToArray();
        }

        static Vector3 FirePosition(int gun)
        {
            return Host.Find(Gun + gun + "/FirePosition").transform.position;
        }

        [Fact]
        public void FirstCardPlacesItsModelAndTurnsInputOn()
        {
            App.Load(SceneName.Sandbox);
            var screen = Host.Show();
            // Before any card is seen, the scan guide is up and the joystick input is not on
            // screen.
            Assert.Contains("Sandbox/ScanGuide", screen);
            Assert.DoesNotContain("Sandbox/InputManager", screen);

            var log = App.Capture(() => Host.Execute("card 0"));
            Assert.Contains("Trackable Card0 TRACKED", log);
            screen = Host.Show();
            Assert.DoesNotContain("Sandbox/ScanGuide", screen);
            Assert.Contains(Left, screen);
            // The tank is placed exactly at the card's position.
            Assert.Equal(Host.Find("Card0").transform.position, Host.Find(Tank).transform.position);

            // Showing a second card spawns nothing: one PlayerController remains and Card1 gets no
            // child.
            Host.Execute("card 1");
            Assert.Single(Host.All(), o => o.GetComponent<PlayerController>() != null);
            Assert.Equal(0, Host.Find("Card1").transform.childCount);
        }

        [Fact]
        public void LeftStickDrivesWhileHeldAndTurnsWithTheTracksScrolling()
        {
            var tank = Place(0);
            var start = tank.position;
            float left = Scroll("TrackLeft"), right = Scroll("TrackRight");
            // The forward drag must move the tank 0.25 to 0.31 along z and scroll both tracks by
            // the same amount, to three decimals.
            Host.Drag(Left, 200, 300, 300);
            Assert.InRange(tank.position.z - start.z, 0.25f, 0.31f);
            Assert.InRange(Scroll("TrackLeft") - left, 0.25f, 0.32f);
            Assert.Equal(Scroll("TrackLeft") - left, Scroll("TrackRight") - right, 3);

            // After release, the position is sampled 300 ms later and must move less than 1e-4
            // over the next 300 ms, so the tank does not coast.
            Host.Wait(300);
            var stopped = tank.position;
            Host.Wait(300);
            Assert.True(Vector3.Distance(stopped, tank.position) < 1e-4f);

            left = Scroll("TrackLeft");
            right = Scroll("TrackRight");
            // A sideways drag yaws the tank 22 to 30 degrees and scrolls the two tracks in
            // opposite directions by the same range.
            Host.Drag(Left, 300, 200, 300);
            Assert.InRange(tank.eulerAngles.y, 22, 30);
            Assert.InRange(Scroll("TrackLeft") - left, 0.25f, 0.32f);
            Assert.InRange(Scroll("TrackRight") - right, -0.32f, -0.25f);
        }

        [Fact]
        public void RightStickTurnsTheTurretAndTiltsTheBarrelToItsLimits()
        {
            Place(0);
            var turret = Host.Find(Tank + "/Turret").transform;
            var barrel = Host.Find(Tank + "/Turret/Barrel").transform;
            // The turret must yaw 55 to 70 degrees and the barrel end just above 15, the upper
            // limit pinned in BarrelIsHeldAtEachLimitButMayTurnBack; the next drag takes it to the
            // -30 lower limit.
            Host.Drag(Right, 1180, 300, 1000);
            Assert.InRange(turret.localEulerAngles.y, 55, 70);
            Assert.InRange(RotationUtils.GetInspectorRotationValueMethod(barrel).x, 15, 16.8f);

            Host.Drag(Right, 1080, 100, 1000);
            Assert.InRange(RotationUtils.GetInspectorRotationValueMethod(barrel).x, -31.8f, -30);
        }

        [Fact]
        public void FireButtonFiresTheBarrelsInTurn()
        {
            Place(0);
            var gun = Host.Find(Gun + "0").transform;
            var rest = gun.localPosition.z;
            var log = App.Capture(() => Host.Click(Fire));
            Assert.Contains("clip=TankFire01", log);
            // The shell appears at barrel 0's fire point within the click itself, along with a
            // muzzle effect child.
            Assert.Equal(new[] { FirePosition(0) }, Shells());
            Assert.NotNull(Host.Find(Gun + "0/FirePosition/Effect"));

            // After three frames, barrel 0 has recoiled about 0.1 back along local z and the shell
            // has moved forward past its fire point.
            App.Frames(3);
            Assert.InRange(gun.localPosition.z, rest - 0.101f, rest - 0.095f);
            Assert.True(Shells()[0].z > FirePosition(0).z + 0.005f);
            // A second later the shell and effect are gone, and the barrel is back at rest to four
            // decimals.
            Host.Wait(1000);
            Assert.Empty(Shells());
            Assert.Null(Host.Find(Gun + "0/FirePosition/Effect"));
            Assert.Equal(rest, gun.localPosition.z, 4);

            log = App.Capture(() =>
            {
                Host.Click(Fire);
                Host.Click(Fire);
            });
            Assert.Equal(2, Regex.Matches(log, "clip=TankFire01").Count);
            // The two new shots come from barrel 1 and then barrel 0, continuing the turn order
            // after the first shot from barrel 0.
            Assert.Equal(new[] { FirePosition(1), FirePosition(0) }, Shells());
        }

        [Fact]
        public void OnTheCarTheRightStickAndFireDoNothing()
        {
            var car = Place(1);
            var start = car.position;
            var log = App.Capture(() =>
            {
                // On the car, the right stick and fire must neither throw nor fire, while the left
                // stick still drives it forward by more than 0.2.
                Host.Drag(Right, 1180, 300, 300);
                Host.Click(Fire);
                Host.Drag(Left, 200, 300, 300);
            });
            Assert.DoesNotContain("Exception", log);
            Assert.DoesNotContain("TankFire01", log);
            Assert.Empty(Shells());
            Assert.True(car.position.z > start.z + 0.2f);
        }

        [Fact]
        public void TracksScrollTogetherWhenMostlyStraightAndOppositeWhenTurning()
        {
            var tracks = Place(0).GetComponent<TrackMovementBehaviour>();
            var left = Host.Find(Tank + "/TrackLeft").GetComponent<UVOffset>();
            var right = Host.Find(Tank + "/TrackRight").GetComponent<UVOffset>();
            // Worked numbers: (0.5, 0.2) and (0.2, 0.5) both expect a speed of magnitude 0.3, the
            // difference of the inputs; swapping which input is larger flips only the right
            // track's sign.
            tracks.Move(0.5f, 0.2f);
            Assert.Equal(0.3, left.SpeedY, 5);
            Assert.Equal(0.3, right.SpeedY, 5);
            tracks.Move(0.2f, 0.5f);
            Assert.Equal(0.3, left.SpeedY, 5);
            Assert.Equal(-0.3, right.SpeedY, 5);
        }

        [Fact]
        public void BarrelIsHeldAtEachLimitButMayTurnBack()
        {
            var turret = Place(0).GetComponent<TurretRotateBehaviour>();
            var barrel = turret.Barrel.transform;
            // Setting 40 and then rotating +5 leaves 15, the upper limit; rotating -5 from there
            // gives 10, so a held barrel can still move away from its limit.
            turret.SetBarrelRotation(40);
            turret.RotateBarrel(5);
            Assert.Equal(15, RotationUtils.GetInspectorRotationValueMethod(barrel).x, 1);
            turret.RotateBarrel(-5);
            Assert.Equal(10, RotationUtils.GetInspectorRotationValueMethod(barrel).x, 1);

            // The lower limit works the same way: -50 then -5 gives -30, and +5 from there gives
            // -25.
            turret.SetBarrelRotation(-50);
            turret.RotateBarrel(-5);
            Assert.Equal(-30, RotationUtils.GetInspectorRotationValueMethod(barrel).x, 1);
            turret.RotateBarrel(5);
            Assert.Equal(-25, RotationUtils.GetInspectorRotationValueMethod(barrel).x, 1);

            // A phone set to a language that writes decimals with a comma reads the same angle.
            var old = CultureInfo.CurrentCulture;
            // Copies the invariant culture and swaps its separators, so only the number format
            // differs from the default.
            var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ",";
            comma.NumberFormat.NumberGroupSeparator = ".";
            CultureInfo.CurrentCulture = comma;
            try
            {
                Assert.Equal(-25, RotationUtils.GetInspectorRotationValueMethod(barrel).x, 1);
            }
            finally
            {
                // Restoring in finally keeps the comma culture from leaking into later tests on
                // this thread if the assertion fails.
                CultureInfo.CurrentCulture = old;
            }
        }

        [Fact]
        public void VolleyFiresEveryBarrelAtOnce()
        {
            var manager = Place(0).GetComponent<BarrelFireManager>();
            // The mode is set on the component before Fire is called directly, bypassing the fire
            // button.
            manager.FireMode = BarrelFireManager.FireModes.Volley;
            var log = App.Capture(manager.Fire);
            Assert.Equal(2, Regex.Matches(log, "clip=TankFire01").Count);
            // Both barrels fire in one call: two sounds, and shells at barrel 0 then barrel 1.
            Assert.Equal(new[] { FirePosition(0), FirePosition(1) }, Shells());
            Assert.NotNull(Host.Find(Gun + "1/FirePosition/Effect"));
        }
    }
}
