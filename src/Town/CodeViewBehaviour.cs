/*
 * Keeps the on-screen program as a vertical column of command tiles and turns it into a Code
 * object. AddCommand and Moving both anchor the layout at the current first tile's position and
 * place tile i 110 units below it, so list order matches top-to-bottom screen order. While a tile
 * is dragged, Moving opens a one-tile gap below the tile whose insertion zone contains it.
 * GenerateCode then copies the commands in list order. The static Instance points at the last
 * instance awakened.
 */
using System.Collections.Generic;
using UnityEngine;
using Renlelor.Common;
using Renlelor.Town.Programs;
using System.Linq;

namespace Renlelor.Town
{
    public class CodeViewBehaviour : MonoBehaviour
    {
        //单例
        public static CodeViewBehaviour Instance;

        //指令UI自身宽度
        const float command_width = 280;
        //指令UI高度
        const float command_height = 110;

        /// <summary>
        /// Kept in top-to-bottom order; index 0 is the anchor for the whole layout.
        /// </summary>
        public List<CommandUI> commands = new List<CommandUI>();




        void Awake()
        {
            Instance = this;
        }
        //清空指令
        public void ClearCommands()
        {
            foreach (CommandUI command in commands)
            {
                Destroy(command.gameObject);
            }
            commands.Clear();
        }

        //生成代码
        public Code GenerateCode()
        {
            Code code = new Code();
            foreach (CommandUI commandUI in commands)
            {
                code.FirstCommandList.AddLast(commandUI.command);
            }
            return code;
        }

        //添加指令
        public void AddCommand(CommandUI command)
        {
            commands.Add(command);
            // The anchor is read before sorting, so a tile dropped above the old first tile takes
            // index 0 but is moved to the old first position. With an anchor at y = 500 and three
            // tiles, they land at 500, 390 and 280.
            Vector3 firstCommandPosition = commands[0].transform.position;
            commands = commands.OrderByDescending(o => o.transform.position.y).ToList();
            for (int i = 0; i < commands.Count; i++)
            {
                var commandUI = commands[i];
                commandUI.transform.position = new Vector3(firstCommandPosition.x, firstCommandPosition.y - command_height * i, firstCommandPosition.z);
                commandUI.transform.SetSiblingIndex(i);
            }
        }

        //移除指令
        public void RemoveCommand(CommandUI command)
        {
            // Only removes the tile from the list: it is not destroyed, and the remaining tiles
            // keep their positions until the next AddCommand or Moving.
            commands.Remove(command);
        }

        /// <summary>
        /// 移动指令
        /// </summary>
        /// <param name="command"></param>
        public void Moving(CommandUI command)
        {
            if (commands.Count == 0)
            {
                return;
            }

            Vector3 firstCommandPosition = commands[0].transform.position;

            float offset = 0;

            for (int i = 0; i < commands.Count; i++)
            {
                CommandUI commandSelf = commands[i];

                // indexOffset is taken before the check, so the matching tile stays in place and
                // only the tiles after it move down. offset is set, not added to, so at most one
                // 110-unit gap opens.
                float indexOffset = offset;
                if (IsInInsertPosition(commandSelf, command))
                {
                    offset = command_height;
                }

                commandSelf.transform.position = new Vector3(firstCommandPosition.x, firstCommandPosition.y - command_height * i - indexOffset, firstCommandPosition.z);
            }
        }

        //判断位置
        bool IsInInsertPosition(CommandUI baseui, CommandUI newui)
        {
            float y_epsilon = 27.5f;
            // Half the tile width, so x must lie within the base tile's column.
            float x_epsilon = command_width / 2;

            RectTransform t_base = baseui.GetComponent<RectTransform>();
            RectTransform t_command = newui.GetComponent<RectTransform>();

            // Accepts a dragged tile whose y lies between 27.5 and 165 units below the base tile
            // and whose x is within 140 of it; a base at (0, 500) and a dragged tile at (50, 420)
            // passes.
            if (t_command.position.y < t_base.position.y - y_epsilon && t_command.position.y > t_base.position.y - 6 * y_epsilon && t_command.position.x > t_base.position.x - x_epsilon && t_command.position.x < t_base.position.x + x_epsilon)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
