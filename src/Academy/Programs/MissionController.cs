/*
 * Steps through a guided lesson loaded from a CSV resource, in which each row becomes a
 * MissionItem with a speaker, a text and a voice clip name. A cursor index selects the current
 * row. Reset, Prev and Next move the cursor and call ShowMission, which updates the texts, swaps
 * the voice clip and enables or relabels the navigation buttons. A clip still playing is stopped
 * when a new one starts or when the component is disabled.
 */
using Aquaivy.Core.Serialize;
using Aquaivy.Core.Utilities;
using Aquaivy.Unity;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Renlelor.Academy.Programs
{
    public class Mission
    {
        public List<MissionItem> Missions;
    }

    public class MissionItem
    {
        public int Index { get; set; }

        public int OperateIndex { get; set; }

        public MissionType Type { get; set; }

        public string NPC { get; set; }

        public string Content { get; set; }

        public string Audio { get; set; }
    }

    public class MissionController : MonoBehaviour
    {
        [SerializeField]
        private Text npc;

        [SerializeField]
        private Text missionDialogue;

        [SerializeField]
        private Button btnPrev;

        [SerializeField]
        private Button btnNext;

        private Mission Mission { get; set; }

        private Audio audio;

        /// <summary>
        /// -1 until Load runs; after that it stays a valid index into Mission.Missions.
        /// </summary>
        int currentMissionIndex = -1;

        void Start()
        {
            Load("GameLevel/Config/guide_1.csv");
        }

        void Load(string path)
        {
            // Resources.Load takes paths without an extension, so "GameLevel/Config/guide_1.csv"
            // becomes "GameLevel/Config/guide_1".
            path = PathEx.GetPathWithoutExtension(path);
            var csv_asset = Resources.Load<TextAsset>(path);
            var missions = CSVSerializeUtil.CSVDeserialize<MissionItem>(csv_asset.text);
            this.Mission = new Mission()
            {
                Missions = missions.ToList(),
            };

            ResetStep();
        }

        public void ResetStep()
        {
            // Requires at least one loaded row.
            currentMissionIndex = 0;
            ShowMission(Mission.Missions[currentMissionIndex]);
        }

        public void PrevStep()
        {
            if (currentMissionIndex > 0)
            {
                currentMissionIndex--;
                ShowMission(Mission.Missions[currentMissionIndex]);
            }
        }

        public void NextStep()
        {
            // With 5 rows, Next stops at index 4; further calls change nothing.
            if (currentMissionIndex < Mission.Missions.Count - 1)
            {
                currentMissionIndex++;
                ShowMission(Mission.Missions[currentMissionIndex]);
            }
        }

        public void ShowMission(MissionItem mission)
        {
            npc.text = mission.NPC;
            missionDialogue.text = mission.Content;

            // The clip name from the row is resolved under the GameLevel/Audio resource folder.
            var audio_path = "GameLevel/Audio/" + mission.Audio;
            audio?.Stop();
            audio = Audio.PlayResource(audio_path);

            btnPrev.interactable = currentMissionIndex > 0;
            // On the last row Next is disabled and relabelled; on any other row the label is
            // restored.
            if (currentMissionIndex == Mission.Missions.Count - 1)
            {
                btnNext.interactable = false;
                btnNext.GetComponentInChildren<Text>().text = "课程结束";
            }
            else
            {
                btnNext.interactable = true;
                btnNext.GetComponentInChildren<Text>().text = "下一步";
            }
        }

        void OnDisable()
        {
            this.audio?.Stop();
        }
    }
}
