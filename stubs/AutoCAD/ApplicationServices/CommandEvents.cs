// Stands in for AutoCAD's command events of a Document, running code in the command context, and system variables.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public delegate void CommandEventHandler(object sender, CommandEventArgs e);

    public partial class CommandEventArgs : EventArgs
    {
        public CommandEventArgs(string globalCommandName)
        {
            GlobalCommandName = globalCommandName;
        }

        public string GlobalCommandName { get; }
    }

    public partial class Document
    {
        public event CommandEventHandler CommandWillStart;
        public event CommandEventHandler CommandEnded;

        internal void OnCommandWillStart(string name)
        {
            CommandWillStart?.Invoke(this, new CommandEventArgs(name.ToUpperInvariant()));
        }

        internal void OnCommandEnded(string name)
        {
            CommandEnded?.Invoke(this, new CommandEventArgs(name.ToUpperInvariant()));
        }
    }

    public partial class DocumentCollection
    {
        /// <summary>Runs the callback at once: the host's command line is the command context.</summary>
        public Task ExecuteInCommandContextAsync(Func<object, Task> callback, object data)
        {
            return callback(data);
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static partial class Application
    {
        private static readonly Dictionary<string, object> SystemVariables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            { "ATTREQ", (short)1 },
            { "ATTDIA", (short)0 },
            { "CMDECHO", (short)1 },
            { "OSMODE", (short)4133 }
        };

        /// <summary>
        /// Only the four variables above exist in this stub, so any other name throws here, while
        /// AutoCAD knows all of its system variables.
        /// </summary>
        public static object GetSystemVariable(string name)
        {
            if (!SystemVariables.TryGetValue(name, out var value))
            {
                throw new ArgumentException("eInvalidInput: " + name);
            }

            return value;
        }

        /// <summary>Keeps the variable's type: an int given for a short variable is stored as short.</summary>
        public static void SetSystemVariable(string name, object value)
        {
            var old = GetSystemVariable(name);
            SystemVariables[name] = Convert.ChangeType(value, old.GetType(), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static partial class Application
    {
        public static object GetSystemVariable(string name) => Core.Application.GetSystemVariable(name);

        public static void SetSystemVariable(string name, object value) => Core.Application.SetSystemVariable(name, value);
    }
}
