using Renlelor.Academy.Programs;
using Renlelor.Common;
using Renlelor.Town.Programs;
using UnityEngine;
using Vuforia;

namespace Example
{
    /// <summary>
    /// 04_Sandbox: the scan guide, the sticks and the fire button under "InputManager", the two
    /// model templates (tank, car) and the two cards that place them; 05_Program takes the same
    /// models and cards.
    /// </summary>
    public static class SandboxScene
    {
        public static void Build()
        {
            var root = Make.Canvas("Sandbox");
            var workflow = root.AddComponent<SandboxWorkflow>();
            Make.Set(workflow, "scanGuide", Make.Text("ScanGuide", root.transform, "请将摄像头对准卡片").gameObject);

            var inputObject = Make.Ui("InputManager", root.transform, 0, 0, Screen.width, Screen.height);
            var input = inputObject.AddComponent<InputManager>();
            Make.Set(input, "joystick_left", Stick("JoystickLeft", inputObject.transform, -440, -160));
            Make.Set(input, "joystick_right", Stick("JoystickRight", inputObject.transform, 440, -160));
            Make.Button("Fire", inputObject.transform, "开火", input.Fire1_Click, 440, 40);
            Make.Set(workflow, "inputManager", inputObject);

            var models = Make.Obj("Models", null).AddComponent<SandboxModelBehaviour>();
            models.models = new[] { Tank(models.transform), Car(models.transform) };
            Make.Set(workflow, "model", models);

            Make.Set(workflow, "vuforiaTrackableEventHandler", new[]
            {
                Card("Card0", new Vector3(-1, 0, 0)),
                Card("Card1", new Vector3(1, 0, 0)),
            });
        }

        /// <summary>
        /// A stick: a UI object whose screen point is its centre, with a radius of 100.
        /// </summary>
        static JoystickMovement Stick(string name, Transform parent, float x, float y)
        {
            var stick = Make.Ui(name, parent, x, y, 200, 200).AddComponent<JoystickMovement>();
            return Make.Set(stick, "radius", 100f);
        }

        /// <summary>
        /// An image target: the camera finds it, and the model stands on it.
        /// </summary>
        internal static MyVuforiaTrackableEventHandler Card(string name, Vector3 position)
        {
            var card = Make.Obj(name, null);
            card.transform.position = position;
            card.AddComponent<TrackableBehaviour>().TrackableName = name;
            return card.AddComponent<MyVuforiaTrackableEventHandler>();
        }

        internal static PlayerController Tank(Transform parent)
        {
            var tank = Make.Obj("Tank", parent, false);
            tank.AddComponent<Rigidbody>();
            var tracks = tank.AddComponent<TrackMovementBehaviour>();
            Make.Set(tracks, "trackLeft", Track("TrackLeft", tank.transform, -0.5f));
            Make.Set(tracks, "trackRight", Track("TrackRight", tank.transform, 0.5f));
            Make.Set(tank.AddComponent<MovementBehaviour>(), "trackMovement", tracks);

            var turret = Make.Obj("Turret", tank.transform);
            turret.transform.localPosition = new Vector3(0, 0.5f, 0);
            var barrel = Make.Obj("Barrel", turret.transform);
            barrel.transform.localPosition = new Vector3(0, 0.1f, 0.2f);
            var rotate = tank.AddComponent<TurretRotateBehaviour>();
            rotate.Turret = turret;
            rotate.Barrel = barrel;

            // The shell stands for a prefab: active itself, kept out of the scene by an inactive holder.
            var shell = Make.Obj("Shell", Make.Obj("Prefabs", null, false).transform);
            shell.AddComponent<Rigidbody>();
            Make.Set(tank.AddComponent<BarrelFireManager>(), "BarrelFires", new[]
            {
                Gun("Barrel0", barrel.transform, -0.1f, shell),
                Gun("Barrel1", barrel.transform, 0.1f, shell),
            });
            return tank.AddComponent<PlayerController>();
        }

        /// <summary>
        /// A track: its own material, scrolled by UVOffset.
        /// </summary>
        static UVOffset Track(string name, Transform parent, float x)
        {
            var track = Make.Obj(name, parent);
            track.transform.localPosition = new Vector3(x, 0, 0);
            var renderer = track.AddComponent<MeshRenderer>();
            renderer.sharedMaterial = new Material();
            var offset = track.AddComponent<UVOffset>();
            offset.renderer = renderer;
            offset.Play = true;
            return offset;
        }

        /// <summary>
        /// One gun of the barrel: the part that recoils, its fire position and its muzzle effect.
        /// </summary>
        static BarrelFireBehaviour Gun(string name, Transform parent, float x, GameObject shell)
        {
            var gun = Make.Obj(name, parent);
            gun.transform.localPosition = new Vector3(x, 0, 0.3f);
            var fire = Make.Obj("FirePosition", gun.transform);
            fire.transform.localPosition = new Vector3(0, 0, 0.5f);
            var fireBehaviour = gun.AddComponent<BarrelFireBehaviour>();
            Make.Set(fireBehaviour, "Barrel", gun.transform);
            Make.Set(fireBehaviour, "FirePosition", fire.transform);
            Make.Set(fireBehaviour, "Shell", shell);
            Make.Set(fireBehaviour, "FireEffect", Make.Obj("Effect", fire.transform, false));
            return fireBehaviour;
        }

        internal static PlayerController Car(Transform parent)
        {
            var car = Make.Obj("Car", parent, false);
            car.AddComponent<Rigidbody>();
            car.AddComponent<MovementBehaviour>();
            return car.AddComponent<PlayerController>();
        }
    }
}
