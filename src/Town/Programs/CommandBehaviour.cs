/*
 * Drives the command palette. Each category button opens its own scroll view inside the shared
 * library panel and swaps button sprites to mark the selection. Static hit tests tell drag code
 * whether a pointer lies in the code area or in the remove strip, using bounds given as fractions
 * of the screen size so they scale with resolution.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Aquaivy.Unity;

namespace Renlelor.Town.Programs
{
    public class CommandBehaviour : MonoBehaviour
    {
        public static CommandBehaviour Instance;
        public RectTransform removeRect;
        public GameObject commandLibrary;
        public Button[] commands;
        public Transform[] commandScrollView;
        Button lastButton;

        void Start()
        {
            Instance = this;
            for (int i = 0; i < commands.Length; i++)
            {
                // Copies the loop counter so each listener captures its own index rather than the
                // shared variable, which would end at commands.Length.
                int j = i;
                commands[j].onClick.AddListener(delegate { Click(commands[j]); });
            }
            // The first button starts as the selected one; an empty commands array makes First
            // throw.
            lastButton = commands.First();
            commandLibrary.SetActive(false);
        }

        public void ShowRemoveRect()
        {
            removeRect.gameObject.SetActive(true);
        }

        public void HideRemoveRect()
        {
            removeRect.gameObject.SetActive(false);
        }

        public void Click(Button btn)
        {
            ButtonSlidingEffect(btn);
            CommandWindowSlidingEffect(btn);
            ProgramUIBehaviour.Instance.HideEditor();
        }

        void CommandWindowSlidingEffect(Button btn)
        {
            HideAllCommandScrollView();
            // The button's position in commands picks the scroll view at the same index, so both
            // arrays must be in matching order.
            int index = commands.ToList().IndexOf(btn);
            ShowCommandLibrary(index);
        }

        void ShowCommandLibrary(int idx)
        {
            commandLibrary.SetActive(true);
            commandScrollView[idx].gameObject.SetActive(true);
        }

        public void HideAllCommandScrollView()
        {
            foreach (var item in commandScrollView)
            {
                item.gameObject.SetActive(false);
            }
            commandLibrary.SetActive(false);
        }

        /// <summary>
        /// Restores the previous button's normal sprite before giving the clicked one its selected
        /// sprite; paths come from the lowercased object name, e.g. a button named Motion loads
        /// motion.png and motion_selected.png.
        /// </summary>
        void ButtonSlidingEffect(Button btn)
        {
            // Left Button re-image
            lastButton.GetComponent<Image>().sprite = TextureManager.CreateSprite(
                "Image/CommandClassify/" + lastButton.gameObject.name.ToLower() + ".png");

            // Selected update
            btn.GetComponent<Image>().sprite = TextureManager.CreateSprite(
                "Image/CommandClassify/" + btn.gameObject.name.ToLower() + "_selected.png");

            // Button reset
            lastButton = btn;
        }

        public static bool IsInCodeRectWindow(PointerEventData eventData)
        {
            float x = eventData.pointerCurrentRaycast.screenPosition.x;
            float y = eventData.pointerCurrentRaycast.screenPosition.y;
            float sx = Screen.width;
            float sy = Screen.height;

            // Dividing by screen size gives a 0-to-1 position: on a 1000 by 800 screen, a pointer
            // at (300, 400) gives (0.3, 0.5), which passes both range checks.
            float rx = x / sx;
            float ry = y / sy;

            return (rx >= 0.062f && rx < 0.634f) && (ry >= 0.022f && ry <= 0.862f);
        }

        public static bool IsInRemoveRectWindow(PointerEventData eventData)
        {
            float x = eventData.pointerCurrentRaycast.screenPosition.x;
            float y = eventData.pointerCurrentRaycast.screenPosition.y;
            float sx = Screen.width;
            float sy = Screen.height;

            float rx = x / sx;
            float ry = y / sy;

            return (rx >= 0.010f && rx < 0.073f) && (ry >= 0.050f && ry <= 0.812f);
        }
    }
}
