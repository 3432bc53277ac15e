// Stands in for AutoCAD's Autodesk.AutoCAD.Runtime.CommandMethodAttribute and CommandFlags.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    [Flags]
    public enum CommandFlags
    {
        Modal = 0,
        Transparent = 1,
        UsePickSet = 2,
        Redraw = 4,
        NoHistory = 8,
        Session = 0x200000
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed partial class CommandMethodAttribute : Attribute
    {
        /// <summary>
        /// Only the global-name constructors exist here, unlike AutoCAD's attribute, which also has
        /// constructors taking a group name and localized name.
        /// </summary>
        public CommandMethodAttribute(string globalName) : this(globalName, CommandFlags.Modal)
        {
        }

        public CommandMethodAttribute(string globalName, CommandFlags flags)
        {
            GlobalName = globalName;
            Flags = flags;
        }

        public string GlobalName { get; }
        public CommandFlags Flags { get; }
    }
}
