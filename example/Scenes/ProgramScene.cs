using System.Linq;
using Renlelor.Academy.Programs;
using Renlelor.Common;
using Renlelor.Town;
using Renlelor.Town.Programs;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Vuforia;

namespace Example
{
    /// <summary>
    /// 05_Program: the sandbox's two cards and its tank and car templates, the scan guide, the mission guide, the
    /// model picker and the block editor (palette tabs, block lists, code area, Run, Stop, Clear,
    /// editor toggle). The workflow is added last: every other script starts before it hides
    /// its panels.
    /// </summary>
    public static class ProgramScene
    {
        public static void Build()
        {
            var cards = new[] { SandboxScene.Card("Card0", new Vector3(-1, 0, 0)), SandboxScene.Card("Card1", new Vector3(1, 0, 0)) };
            var model = new GameObject("Models").AddComponent<ModelBehaviour>();
            model.parent = cards[0].transform;
            model.modelPlayerControllers = new[] { SandboxScene.Tank(model.transform), SandboxScene.Car(model.transform) };

            var root = Make.Canvas("Program");
            var scan = Make.Text("ScanGuide", root.transform, "请将摄像头对准卡片").gameObject;

            var mission = Make.Ui("Mission", root.transform, 380, 250, 480, 180);
            var guide = mission.AddComponent<MissionController>();
            Make.Set(guide, "npc", Make.Text("NPC", mission.transform, "", -180, 60));
            Make.Set(guide, "missionDialogue", Make.Text("Line", mission.transform, "", 0, 10));
            Make.Set(guide, "btnPrev", Make.Button("Prev", mission.transform, "上一步", guide.PrevStep, -100, -55));
            Make.Set(guide, "btnNext", Make.Button("Next", mission.transform, "下一步", guide.NextStep, 100, -55));

            var select = Make.Ui("ModelSelect", root.transform, 460, 40, 320, 140);
            Make.Button("Tank", select.transform, "坦克", () => model.SetModelToProgram(0), -80, 35);
            Make.Button("Car", select.transform, "小车", () => model.SetModelToProgram(1), 80, 35);
            Make.Button("Reset", select.transform, "重置", model.Reset, 0, -35);

            // The code area spans x 140..740, y 20..610 of the screen: inside the fractions that
            // CommandBehaviour.IsInCodeRectWindow tests. The block lists open over it.
            var ui = Make.Ui("ProgramUI", root.transform, 0, 0, Screen.width, Screen.height);
            var editor = Make.Ui("Editor", ui.transform, -200, -45, 600, 590);
            var code = Make.Ui("Code", editor.transform, 0, 0, 600, 590);
            var codeView = code.AddComponent<CodeViewBehaviour>();
            code.AddComponent<DropEventHandler>();
            var palette = Make.Ui("Palette", ui.transform, -360, 320, 360, 60);
            var library = Make.Ui("Library", ui.transform, -200, -45, 600, 590);
            var motion = Make.Ui("MotionBlocks", library.transform, 0, 0, 600, 590);
            var turret = Make.Ui("TurretBlocks", library.transform, 0, 0, 600, 590);
            var remove = Make.Ui("Remove", ui.transform, -587, -50, 80, 550);
            remove.SetActive(false);

            var programUi = ui.AddComponent<ProgramUIBehaviour>();
            programUi.codeCanvasGroup = editor.AddComponent<CanvasGroup>();
            programUi.commandCanvasGroup = palette.AddComponent<CanvasGroup>();
            Make.Set(programUi, "editor", editor);

            var manager = root.AddComponent<ProgramManager>();
            manager.codeView = codeView;
            var toolbar = Make.Ui("Toolbar", ui.transform, 560, -200, 160, 300);
            var buttons = toolbar.AddComponent<ProgramEditorBehaviour>();
            buttons.btnPlay = Make.Button("Run", toolbar.transform, "运行", manager.StartProgram, 0, 100).gameObject;
            buttons.btnStop = Make.Button("Stop", toolbar.transform, "停止", manager.StopProgram, 0, 100).gameObject;
            buttons.btnStop.SetActive(false);
            Make.Button("Clear", toolbar.transform, "清空", manager.ClearCommands, 0, 20);
            var toggle = Make.Button("Toggle", toolbar.transform, "编辑器", null, 0, -60).gameObject.AddComponent<ButtonClickMutexEventHandler>();
            toggle.PositiveEvent = new UnityEvent();
            toggle.PositiveEvent.AddListener(programUi.ShowEditor);
            toggle.NegativeEvent = new UnityEvent();
            toggle.NegativeEvent.AddListener(programUi.HideEditor);

            var moving = Make.Ui("Moving", ui.transform, 0, 0, Screen.width, Screen.height);
            var commands = palette.AddComponent<CommandBehaviour>();
            commands.removeRect = remove.GetComponent<RectTransform>();
            commands.commandLibrary = library;
            commands.commands = new[] { Tab("Motion", palette.transform, "运动", -90, true), Tab("Turret", palette.transform, "炮塔", 90, false) };
            commands.commandScrollView = new[] { motion.transform, turret.transform };

            T Block<T>(string name, Transform list, int row, string label, params string[] values) where T : CommandUI
            {
                var go = Make.Ui(name, list, -100, 220 - 110 * row, 280, 100);
                go.AddComponent<Image>();
                Make.Text("Label", go.transform, label, -70, 0);
                var block = go.AddComponent<T>();
                var drag = go.AddComponent<DragCommandToCodeWindow>();
                drag.parent_moving = moving.transform;
                drag.parent_drop = code.transform;
                var fields = values.Select((text, i) =>
                {
                    var field = Make.Input(values.Length == 1 ? "Value" : i == 0 ? "Speed" : "Time", go.transform, 30 + 80 * i, 0);
                    field.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 40);
                    field.text = text;
                    return field;
                }).ToArray();
                var handler = go.AddComponent<InputFieldValueChangeHandler>();
                handler.input1 = fields.ElementAtOrDefault(0);
                handler.input2 = fields.ElementAtOrDefault(1);
                return block;
            }

            Block<MoveCommandUI>("Move", motion.transform, 0, "前进 步", "1");
            var left = Block<RotateCommandUI>("RotateLeft", motion.transform, 1, "左转 度", "30");
            left.negation = true;
            Block<RotateCommandUI>("RotateRight", motion.transform, 2, "右转 度", "30");
            Block<JumpCommandUI>("Jump", motion.transform, 3, "跳 次", "1");
            Block<MoveWithSpeedTimeCommandUI>("MoveWithSpeedTime", motion.transform, 4, "速度 时间", "1", "1");
            Block<TurretRotateCommandUI>("TurretRotate", turret.transform, 0, "炮塔转 度", "45");
            Block<GunBarrelRotateCommandUI>("GunBarrelRotate", turret.transform, 1, "炮管转 度", "45");
            Block<FireCommandUI>("Fire", turret.transform, 2, "开火");

            var workflow = root.AddComponent<ProgramWorkflow>();
            Make.Set(workflow, "scanGuide", scan);
            Make.Set(workflow, "program_ui", ui);
            Make.Set(workflow, "model_select", select);
            Make.Set(workflow, "mission", mission);
            Make.Set(workflow, "model", model);
            Make.Set(workflow, "vuforiaTrackableEventHandler", cards);
        }

        /// <summary>
        /// A palette tab; its image is NAME.png, or "NAME_selected.png" for the selected one.
        /// </summary>
        static Button Tab(string name, Transform parent, string label, float x, bool selected)
        {
            var tab = Make.Button(name, parent, label, null, x, 0);
            var image = "Image/CommandClassify/" + name.ToLower() + (selected ? "_selected" : "");
            tab.GetComponent<Image>().sprite = Resources.Load<Sprite>(image);
            return tab;
        }
    }
}
