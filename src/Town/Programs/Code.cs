/*
 * Holds a program as an ordered list of command lists. The constructor adds one empty list, so
 * FirstCommandList works on a fresh instance; after Clear it throws, because index 0 is gone.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using Newtonsoft.Json;

namespace Renlelor.Town.Programs
{
    public class Code
    {
        public Vector2 Position { get; set; }

        public List<CommandList> CommandLists = new List<CommandList>();

        public Code()
        {
            CommandList e = new CommandList();
            CommandLists.Add(e);
        }

        /// <summary>
        /// JsonIgnore keeps this derived view out of serialized output, since it only mirrors
        /// CommandLists[0].
        /// </summary>
        [JsonIgnore]
        public CommandList FirstCommandList
        {
            get
            {
                return CommandLists[0];
            }
        }

        public CommandList this[int index]
        {
            get
            {
                return CommandLists[index];
            }
            set
            {
                CommandLists[index] = value;
            }
        }

        /// <summary>
        /// Visits every command of every list in list order; with a null callback the walk does
        /// nothing.
        /// </summary>
        public void ForEach(Action<Command> callback)
        {
            foreach (var commands in CommandLists)
            {
                foreach (var command in commands)
                {
                    callback?.Invoke(command);
                }
            }
        }

        public void Clear()
        {
            CommandLists.Clear();
        }
    }
}
