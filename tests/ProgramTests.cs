/*
 * Drives the programming scene through Host commands (card, click, drag, type, Wait) and checks
 * paths in the scene, labels, sprites and the tank's transforms. Showing card 0 puts a tank on the
 * card and opens the editor and the guide, whose steps are read from guide_1.csv. Blocks dragged
 * into the code area become CodeViewBehaviour.commands, ordered by height, and Run carries them
 * out frame by frame through ProgramExecutor. The last tests call ProgramExecutor and the Command
 * classes directly, using Probe, a command whose type and result the test sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Example;
using Renlelor.Academy;
using Renlelor.Academy.Programs;
using Renlelor.Town;
using Renlelor.Town.Programs;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// Path prefixes in the scene. Tank is the model cloned under the card.
        /// </summary>
        const string Ui = "Program/ProgramUI/";
        const string Code = Ui + "Editor/Code/";
        const string Run = Ui + "Toolbar/Run";
        const string Stop = Ui + "Toolbar/Stop";
        const string Tank = "Card0/Tank(Clone)";
        const string Mission = "Program/Mission/";

        // The guide's rows: Index, OperateIndex, Type, NPC, Content, Audio.
        static readonly string[][] Steps = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources/GameLevel/Config/guide_1.csv"))
            .Skip(1).Select(line => line.Split(',')).ToArray();

        /// <summary>
        /// Loads the course and shows card 0 to the camera.
        /// </summary>
        static void Begin()
        {
            App.Load(SceneName.Program);
            // The tank, the editor and the guide exist only after the card is seen, so tests that
            // use them start here.
            Host.Execute("card 0");
        }

        /// <summary>
        /// Opens the tab and drags its block (or the copy in its place) to the point.
        /// </summary>
        static void Drag(string tab, string block, float x, float y)
        {
            // The Library list appears only once a tab is clicked.
            Host.Execute("click " + Ui + "Palette/" + tab);
            // The pattern accepts the block's name followed by any number of (Clone) suffixes,
            // because a dragged block leaves a copy in the palette. The first match in Host.All's
            // order is taken.
            var path = Host.All().Select(Host.Path).First(p => Regex.IsMatch(p, $"^{Ui}Library/{tab}Blocks/{block}(\\(Clone\\))*$"));
            Host.Execute($"drag {path} {x} {y}");
        }

        /// <summary>
        /// Drops the block low in the code area and right of the column, in no block's insert
        /// slot: it joins the end of the program.
        /// </summary>
        static void Append(string tab, string block)
        {
            // The test at 847 shows x 450 is already outside every slot, so x 500 lands in none.
            Drag(tab, block, 500, 30);
        }

        static string Label(string path) => Host.Find(path).GetComponent<Text>().text;

        static bool Enabled(string path) => Host.Find(path).GetComponent<Button>().interactable;

        /// <summary>
        /// The check compares the sprite's name, for example motion against motion_selected.
        /// </summary>
        static string Picture(string path) => Host.Find(path).GetComponent<Image>().sprite.name;

        /// <summary>
        /// Gives the Command object behind a block in the code area, so the tests can read what the
        /// typed values did to it.
        /// </summary>
        static Command CommandOf(string block) => Host.Find(Code + block).GetComponent<CommandUI>().command;

        [Fact]
        public void CardPutsTheTankOnItAndShowsTheEditorPickerAndGuide()
        {
            App.Load(SceneName.Program);
            var screen = Host.Show();
            // Until a card is seen, only the scan guide shows.
            Assert.Contains("Program/ScanGuide", screen);
            Assert.DoesNotMatch("Program/(ProgramUI|ModelSelect|Mission)", screen);

            var log = App.Capture(() => Host.Execute("card 0"));
            // Seeing the card plays the first guide clip.
            Assert.Contains("AudioSource.Play clip=guide_1_1 ", log);
            screen = Host.Show();
            Assert.DoesNotContain("Program/ScanGuide", screen);
            Assert.Contains(Ui + "Editor ", screen);
            Assert.Contains("Program/ModelSelect/Car ", screen);
            // The tank is placed at the card's world position.
            Assert.Equal(Host.Find("Card0").transform.position, Host.Find(Tank).transform.position);
            // Row 0 gives the NPC name (column 3) and the line (column 4); Prev is off on the
            // first step.
            Assert.Equal(Steps[0][3], Label(Mission + "NPC"));
            Assert.Equal(Steps[0][4], Label(Mission + "Line"));
            Assert.False(Enabled(Mission + "Prev"));
        }

        [Fact]
        public void GuideWalksItsStepsAndStopsAtBothEnds()
        {
            Begin();
            var guide = Host.Find("Program/Mission").GetComponent<MissionController>();
            int last = Steps.Length - 1;
            // Clicking to row i must play that row's clip, named by its audio file without the
            // extension, and show the row's NPC and line. Prev is enabled only for i > 0 and Next
            // only for i < last; at i == last the Next label changes to the end text.
            void Step(string button, int i)
            {
                var log = App.Capture(() => Host.Execute("click " + Mission + button));
                Assert.Contains("clip=" + Path.GetFileNameWithoutExtension(Steps[i][5]) + " ", log);
                Assert.Equal(Steps[i][3], Label(Mission + "NPC"));
                Assert.Equal(Steps[i][4], Label(Mission + "Line"));
                Assert.Equal(i > 0, Enabled(Mission + "Prev"));
                Assert.Equal(i < last, Enabled(Mission + "Next"));
                Assert.Equal(i < last ? "下一步" : "课程结束", Label(Mission + "Next/Text"));
            }

            for (int i = 1; i <= last; i++)
            {
                Step("Next", i);
            }
            // At the last step, NextStep called directly plays nothing; at step 0, PrevStep does
            // the same at 620.
            Assert.DoesNotContain("AudioSource.Play", App.Capture(guide.NextStep));
            for (int i = last - 1; i >= 0; i--)
            {
                Step("Prev", i);
            }
            Assert.DoesNotContain("AudioSource.Play", App.Capture(guide.PrevStep));

            // Reset after the last step: Prev off, Next on again.
            for (int i = 1; i <= last; i++)
            {
                guide.NextStep();
            }
            // ResetStep goes back to the first step's button states from any step.
            guide.ResetStep();
            Assert.False(Enabled(Mission + "Prev"));
            Assert.True(Enabled(Mission + "Next"));
            Assert.Equal("下一步", Label(Mission + "Next/Text"));
        }

        [Fact]
        public void ToggleHidesAndShowsTheEditorAndTabsOpenTheirListsAndSwapImages()
        {
            Begin();
            // The editor shows after the card, so four clicks give hidden, shown, hidden, shown.
            foreach (var shown in new[] { false, true, false, true })
            {
                Host.Execute("click " + Ui + "Toolbar/Toggle");
                Assert.Equal(shown, Host.Find(Ui + "Editor") != null);
            }
            // No list is open until a tab is chosen, yet Motion already shows its selected sprite.
            Assert.Null(Host.Find(Ui + "Library"));
            Assert.Equal("motion_selected", Picture(Ui + "Palette/Motion"));

            // Opening a tab closes the other tab's list and the editor, and moves the _selected
            // sprite to the new tab.
            Host.Execute("click " + Ui + "Palette/Turret");
            Assert.NotNull(Host.Find(Ui + "Library/TurretBlocks/Fire"));
            Assert.Null(Host.Find(Ui + "Library/MotionBlocks"));
            Assert.Null(Host.Find(Ui + "Editor"));
            Assert.Equal("motion", Picture(Ui + "Palette/Motion"));
            Assert.Equal("turret_selected", Picture(Ui + "Palette/Turret"));

            Host.Execute("click " + Ui + "Palette/Motion");
            Assert.NotNull(Host.Find(Ui + "Library/MotionBlocks/Move"));
            Assert.Null(Host.Find(Ui + "Library/TurretBlocks"));
            Assert.Equal("motion_selected", Picture(Ui + "Palette/Motion"));
            Assert.Equal("turret", Picture(Ui + "Palette/Turret"));
        }

        [Fact]
        public void BlocksJoinTheProgramByHeightLeaveACopyAndTakeTheirFieldsValues()
        {
            Begin();
            Host.Execute("click " + Ui + "Palette/Motion");
            // Saved so the test can check later that the copy left behind sits where the original
            // was.
            var palette = Host.Find(Ui + "Library/MotionBlocks/Move").transform.position;
            // Drops at heights 500, 300 and 560 give the order Jump, Move, RotateLeft. The tiles
            // are then laid out from y 500 downwards in steps of 110, so Jump goes to 500, Move to
            // 390 and RotateLeft to 280.
            Drag("Motion", "Move", 300, 500);
            Drag("Motion", "RotateLeft", 300, 300);
            Drag("Motion", "Jump", 300, 560);
            var view = CodeViewBehaviour.Instance;
            Assert.Equal(new[] { "Jump 0 (300.00, 500.00, 0.00)", "Move 1 (300.00, 390.00, 0.00)", "RotateLeft 2 (300.00, 280.00, 0.00)" },
                view.commands.Select(c => $"{c.name} {c.transform.GetSiblingIndex()} {c.transform.position}"));
            // The program that GenerateCode builds must follow the order of the tiles.
            Assert.Equal(view.commands.Select(c => c.command), view.GenerateCode().FirstCommandList);

            // x 1000 lies outside the code window whose right edge is tested at 811.4, so the
            // block leaves the program and its object is destroyed.
            Host.Execute($"drag {Code}Move 1000 300");
            Assert.Equal(new[] { "Jump", "RotateLeft" }, view.commands.Select(c => c.name));
            Assert.DoesNotContain(Host.All(), o => o.name == "Move");

            // RotateLeft starts at -30, and typing 90 gives -90, so a left turn is stored as a
            // negative angle.
            Assert.Equal(-30f, ((RotateCommand)CommandOf("RotateLeft")).Angle);
            Host.Execute($"type {Code}RotateLeft/Value 90");
            Assert.Equal(-90f, ((RotateCommand)CommandOf("RotateLeft")).Angle);
            // A field that isn't a number throws in its block and leaves the value as it was.
            var field = Host.Find(Code + "RotateLeft/Value").GetComponent<InputField>();
            // Invoking onEndEdit directly lets the parse exception reach the test instead of being
            // logged.
            Assert.Throws<FormatException>(() => field.onEndEdit.Invoke("abc"));
            Assert.Equal(-90f, ((RotateCommand)CommandOf("RotateLeft")).Angle);

            Host.Execute("click " + Ui + "Palette/Motion");
            // The copy left in the palette sits at the original's position and is first among its
            // siblings.
            var copy = Host.Find(Ui + "Library/MotionBlocks/Move(Clone)").transform;
            Assert.Equal(palette, copy.position);
            Assert.Equal(0, copy.GetSiblingIndex());
        }

        [Fact]
        public void RunCarriesOutEachBlockInTurnAndEndsByItself()
        {
            Begin();
            Drag("Motion", "Move", 300, 600);
            Host.Execute($"type {Code}Move/Value 2");
            Append("Motion", "RotateRight");
            Host.Execute($"type {Code}RotateRight/Value 90");
            Append("Motion", "Jump");
            Append("Motion", "MoveWithSpeedTime");
            Host.Execute($"type {Code}MoveWithSpeedTime/Speed 2");
            Append("Turret", "TurretRotate");
            Append("Turret", "GunBarrelRotate");
            Append("Turret", "Fire");

            var tank = Host.Find(Tank).transform;
            var turret = Host.Find(Tank + "/Turret").transform;
            var barrel = Host.Find(Tank + "/Turret/Barrel").transform;
            var gun = Host.Find(Tank + "/Turret/Barrel/Barrel0").transform;
            // Each name belongs to the State value at the same index: x and z are move, y is jump,
            // the yaw is rotate, then the turret's yaw, the barrel's pitch and the gun's z for
            // fire.
            var names = new[] { "move", "move", "jump", "rotate", "turret", "barrel", "fire" };
            float[] State() => new[] { tank.localPosition.x, tank.localPosition.z, tank.localPosition.y, tank.localEulerAngles.y,
                turret.localEulerAngles.y, barrel.localEulerAngles.x, gun.localPosition.z };
            var steps = new List<string>();
            var editor = Host.Find(Ui + "Editor").GetComponent<CanvasGroup>();
            float highest = 0, faded = 1;
            Vector3 afterFirstMove = Vector3.zero;

            var log = App.Capture(() =>
            {
                Host.Execute("click " + Run);
                Assert.Null(Host.Find(Run));
                Assert.NotNull(Host.Find(Stop));
                var before = State();
                // Runs up to 600 frames until Run shows again. Each value that changes by more
                // than 1e-4 adds its name, but only when it differs from the last name added, so
                // an action spread over many frames, or a move changing both x and z, counts once.
                for (int frame = 0; frame < 600 && Host.Find(Run) == null; frame++)
                {
                    App.Frames(1);
                    var now = State();
                    foreach (var step in names.Where((n, i) => Math.Abs(now[i] - before[i]) > 1e-4f))
                    {
                        if (step != steps.LastOrDefault())
                        {
                            // Set while the second step is added, when the tank still stands where
                            // the first move ended.
                            afterFirstMove = steps.Count == 1 ? tank.localPosition : afterFirstMove;
                            steps.Add(step);
                        }
                    }
                    before = now;
                    highest = Math.Max(highest, tank.localPosition.y);
                    faded = Math.Min(faded, editor.alpha);
                }
                // The extra frames let the editor's alpha come back after the run.
                App.Frames(5);
            });

            // Move with value 2 goes 0.5 along z, while a default Move goes 0.25. RotateRight 90
            // turns the tank to face +x, Jump peaks at 0.25, and MoveWithSpeedTime at speed 2 adds
            // 0.5 along x, ending at (0.5, 0, 0.5). The turret and barrel blocks add their own
            // turns of 45 and 15.
            Assert.Equal(new[] { "move", "rotate", "jump", "move", "turret", "barrel", "fire" }, steps);
            Assert.Equal("(0.00, 0.00, 0.50)", afterFirstMove.ToString());
            Assert.Equal(0.25f, highest, 3);
            Assert.Equal("(0.50, 0.00, 0.50)", tank.localPosition.ToString());
            Assert.Equal(90f, tank.localEulerAngles.y, 2);
            Assert.Equal(45f, turret.localEulerAngles.y, 2);
            Assert.Equal(15f, barrel.localEulerAngles.x, 2);
            Assert.Contains("AudioSource.Play clip=TankFire01 ", log);
            // The editor fades out fully during the run.
            Assert.Equal(0f, faded);
            Assert.Equal(1f, editor.alpha);
            Assert.NotNull(Host.Find(Run));
            Assert.Null(Host.Find(Stop));
        }

        [Fact]
        public void StopEndsTheRunAtOnceAndClearEmptiesTheProgram()
        {
            Begin();
            Drag("Motion", "MoveWithSpeedTime", 300, 600);
            Host.Execute($"type {Code}MoveWithSpeedTime/Time 4");
            Append("Motion", "Move");
            var tank = Host.Find(Tank).transform;
            Host.Execute("click " + Run);
            // With time 4 the first block is still moving after one second, so stopping must halt
            // it between z 0.1 and 0.9.
            Host.Wait(1000);

            Assert.Contains("ProgramExecutor.StopProgram", App.Capture(() => Host.Execute("click " + Stop)));
            var stopped = tank.localPosition;
            Assert.InRange(stopped.z, 0.1f, 0.9f);
            // Waiting three more seconds shows that nothing moves once stopped.
            Host.Wait(3000);
            Assert.Equal(stopped, tank.localPosition);
            Assert.NotNull(Host.Find(Run));
            Assert.Null(Host.Find(Stop));

            // Clear empties both the command list and the code area's children, and running the
            // empty program ends within one frame without moving the tank.
            Host.Execute("click " + Ui + "Toolbar/Clear");
            Assert.Empty(CodeViewBehaviour.Instance.commands);
            Assert.Equal(0, Host.Find(Ui + "Editor/Code").transform.childCount);
            Host.Execute("click " + Run);
            App.Frames(1);
            Assert.NotNull(Host.Find(Run));
            Assert.Equal(stopped, tank.localPosition);

            // Stopped in the frame its last block ends, the run ends once.
            Append("Motion", "Move");
            // A single default Move ends 0.25 ahead along the tank's facing.
            var end = tank.localPosition + tank.forward * 0.25f;
            Host.Execute("click " + Run);
            // The exact match on z finds the frame in which the block ends, within 60 frames.
            App.Until(() => tank.localPosition.z == end.z, 60);
            var log = App.Capture(() =>
            {
                Host.Execute("click " + Stop);
                App.Frames(2);
            });
            // Stopping in that frame must not log a second StopProgram.
            Assert.Single(Regex.Matches(log, "ProgramExecutor.StopProgram"));
        }

        [Fact]
        public void ModelPickerAndResetPutAFreshModelOnTheCardThatRunDrives()
        {
            Begin();
            Drag("Motion", "Move", 300, 600);
            Append("Turret", "TurretRotate");
            Append("Turret", "GunBarrelRotate");
            Append("Turret", "Fire");

            // The picker puts a car clone in the tank's place on the card.
            Host.Execute("click Program/ModelSelect/Car");
            Assert.Null(Host.Find(Tank));
            var car = Host.Find("Card0/Car(Clone)");
            var log = App.Capture(() =>
            {
                Host.Execute("click " + Run);
                // 30 frames of move, 12 of the fire block's delay; the tank's turret and barrel need 60.
                App.Until(() => Host.Find(Run) != null, 50);
            });
            Assert.NotNull(Host.Find(Run));
            // The car goes the move's 0.25 along z, and the fire sound is not played.
            Assert.Equal("(0.00, 0.00, 0.25)", car.transform.localPosition.ToString());
            Assert.DoesNotContain("TankFire01", log);

            Host.Execute("click Program/ModelSelect/Reset");
            var fresh = Host.Find("Card0/Car(Clone)");
            // Unity's bool conversion gives false for a destroyed object, so Reset destroyed the
            // driven car and put a fresh one at the card's origin.
            Assert.False(car);
            Assert.Equal(Vector3.zero, fresh.transform.localPosition);

            Host.Execute("click Program/ModelSelect/Tank");
            Assert.NotNull(Host.Find(Tank));
            Assert.Null(Host.Find("Card0/Car(Clone)"));
        }

        [Fact]
        public void CodeViewPreviewsTheSlotUnderADraggedBlock()
        {
            Begin();
            Drag("Motion", "Move", 300, 500);
            Append("Motion", "RotateLeft");
            Append("Motion", "Jump");
            var view = CodeViewBehaviour.Instance;
            // A dragged block that is not in the program; each Preview call moves it and asks the
            // view to lay out the tiles around it.
            var dragged = Make.Ui("Dragged", null, 0, 0, 280, 100).AddComponent<CommandUI>();
            float[] Preview(float x, float y)
            {
                dragged.transform.position = new Vector3(x, y, 0);
                view.Moving(dragged);
                return view.commands.Select(c => c.transform.position.y).ToArray();
            }

            // Tiles after the dragged block's slot move down a place; out of every slot they close up.
            Assert.Equal(new[] { 500f, 280f, 170f }, Preview(300, 450));
            // Each case starts from tiles at 500, 390 and 280. At (300, 450) the slot is after
            // Jump, so Move and RotateLeft drop a place, to 280 and 170. At x 450 there is no
            // slot, so the tiles close up. At (300, 320) only RotateLeft drops, to 170. y 480 lies
            // in no slot.
            Assert.Equal(new[] { 500f, 390f, 280f }, Preview(450, 450));
            Assert.Equal(new[] { 500f, 390f, 170f }, Preview(300, 320));
            Assert.Equal(new[] { 500f, 390f, 280f }, Preview(300, 480));
            // The app lives for the whole test run, so the dragged block is destroyed to keep it
            // out of later tests.
            UnityEngine.Object.Destroy(dragged.gameObject);
        }

        /// <summary>
        /// Each pair of cases lies 0.1 to 0.2 apart across one edge: left 79.3 to 79.4, right 811.4
        /// to 811.6, bottom 15.8 to 15.9, top 620.6 to 620.7.
        /// </summary>
        [Theory]
        [InlineData(79.4f, 300f, true)]
        [InlineData(79.3f, 300f, false)]
        [InlineData(811.4f, 300f, true)]
        [InlineData(811.6f, 300f, false)]
        [InlineData(400f, 15.9f, true)]
        [InlineData(400f, 15.8f, false)]
        [InlineData(400f, 620.6f, true)]
        [InlineData(400f, 620.7f, false)]
        public void CodeWindowEdgesAreFractionsOfTheScreen(float x, float y, bool inside)
        {
            App.Load(SceneName.Program);
            // Only the raycast's screen position is filled in, since that is the point checked
            // against the window.
            var data = new PointerEventData(null) { pointerCurrentRaycast = new RaycastResult { screenPosition = new Vector2(x, y) } };
            Assert.Equal(inside, CommandBehaviour.IsInCodeRectWindow(data));
        }

        /// <summary>
        /// A command that completes at once with the given type and result, counting its runs.
        /// </summary>
        class Probe : Command
        {
            public CommandType Kind;
            public ResultType Result;
            public int Runs;

            public override CommandType Type => Kind;

            public override ExecuteResult ExecuteCommand()
            {
                // Each call counts as a run and completes at once with the set result.
                Runs++;
                return new ExecuteResult { Result = Result, ExecutingState = ExecutingState.Completed };
            }
        }

        [Fact]
        public void AnEventCommandThatIsNotTrueEndsItsList()
        {
            App.Load(SceneName.Program);
            // A False event ends the list before the next command runs, while a True one lets it
            // run; in both cases the callback for the end fires.
            foreach (var (result, goesOn) in new[] { (ResultType.False, false), (ResultType.True, true) })
            {
                var next = new Probe();
                var list = new CommandList();
                list.AddLast(new Probe { Kind = CommandType.Event, Result = result });
                list.AddLast(next);
                bool ended = false;
                ProgramExecutor.ExecuteCommands(list, () => ended = true);
                App.Frames(2);
                Assert.True(ended);
                Assert.Equal(goesOn ? 1 : 0, next.Runs);
            }
        }

        [Fact]
        public void IfAndRepeatUntilRunTheirBodies()
        {
            App.Load(SceneName.Program);
            // An If whose condition is True runs its body once within the same call and completes.
            var test = new IfCommand { Condition = new Probe { Result = ResultType.True } };
            var then = new Probe();
            test.FuncCommands.AddLast(then);
            Assert.Equal(ExecutingState.Completed, test.ExecuteCommand().ExecutingState);
            Assert.Equal(1, then.Runs);

            var condition = new Probe();
            var body = new Probe();
            var repeat = new RepeatUntilCommand { Condition = condition };
            repeat.FuncCommands.AddLast(body);
            // The returned result is the object that later changes state. While the condition's
            // result is not True, the body keeps running over the frames; once it turns True, the
            // loop completes within two frames.
            var result = repeat.ExecuteCommand();
            App.Frames(3);
            Assert.Equal(ExecutingState.Executing, result.ExecutingState);
            Assert.True(body.Runs > 1);
            condition.Result = ResultType.True;
            App.Frames(2);
            Assert.Equal(ExecutingState.Completed, result.ExecutingState);
        }
    }
}
