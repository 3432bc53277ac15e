// Stands in for AutoCAD's command line: it finds the [CommandMethod]s of loaded plug-ins, keeps one instance of a
// command class per drawing, runs commands by name and hands prompts the next input lines.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.Hosting
{
    public static partial class CommandLine
    {
        private static readonly Dictionary<string, Action> Commands = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<Type, object> Instances = new Dictionary<Type, object>();
        private static readonly LinkedList<string> Pushed = new LinkedList<string>();
        private static BlockingCollection<string> _pending = new BlockingCollection<string>();
        private static volatile bool _dispatched;
        private static int _depth;
        private static readonly AutoResetEvent Idle = new AutoResetEvent(false);

        public static TextWriter Output { get; set; } = Console.Out;

        public static IEnumerable<string> CommandNames => Commands.Keys.OrderBy(k => k);

        public static Document NewDrawing()
        {
            var documentManager = ApplicationServices.Core.Application.DocumentManager;
            var old = documentManager.MdiActiveDocument;
            if (old != null)
            {
                documentManager.Close(old);
            }

            Instances.Clear();
            return documentManager.Add("acad.dwt");
        }

        /// <summary>
        /// Scans every type and ignores the CommandClass attributes that make AutoCAD look only at
        /// the named classes. Each command is registered under its global name only, not its local
        /// name, and command flags are not read.
        /// </summary>
        public static void Load(Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }

            foreach (var type in types)
            {
                foreach (var method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly))
                {
                    foreach (var attribute in method.GetCustomAttributes(typeof(CommandMethodAttribute), false).Cast<CommandMethodAttribute>())
                    {
                        var target = method;
                        Commands[attribute.GlobalName] = () => target.Invoke(target.IsStatic ? null : InstanceOf(target.DeclaringType), null);
                    }
                }
            }
        }

        public static void Register(string name, Action command)
        {
            Commands[name] = command;
        }

        public static bool Run(string name)
        {
            if (!Commands.TryGetValue(name, out var command))
            {
                Output.WriteLine("\nUkjent kommando \"" + name + "\".  Trykk F1 for hjelp.");
                return false;
            }

            var document = ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            try
            {
                // The implied selection is kept for every command; AutoCAD clears it at the start
                // of a command that lacks CommandFlags.UsePickSet.
                document?.OnCommandWillStart(name);
                command();
                document?.OnCommandEnded(name);
            }
            catch (TargetInvocationException e)
            {
                Output.WriteLine("\nUnntak i kommando " + name + ": " + e.InnerException);
            }
            catch (System.Exception e)
            {
                Output.WriteLine("\nUnntak i kommando " + name + ": " + e);
            }

            return true;
        }

        public static void PushInput(IList<string> lines)
        {
            lock (Pushed)
            {
                for (var i = lines.Count - 1; i >= 0; i--)
                {
                    Pushed.AddFirst(lines[i]);
                }
            }
        }

        public static string ReadLine()
        {
            lock (Pushed)
            {
                if (Pushed.Count > 0)
                {
                    var first = Pushed.First.Value;
                    Pushed.RemoveFirst();
                    return first;
                }
            }

            try
            {
                return _pending.Take();
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>Runs the lines as typed at the command line, on the calling thread's message loop, until they run out.
        /// A line typed while a dialog is open runs inside that dialog's loop, so dialogs are answered by the lines after.</summary>
        public static void RunScript(IEnumerable<string> lines)
        {
            _pending = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                foreach (var line in lines)
                {
                    _pending.Add(line);
                }
                _pending.CompleteAdding();
            }) { IsBackground = true };

            var context = new ApplicationContext();
            var invoker = new Control();
            invoker.CreateControl();
            var handle = invoker.Handle;
            EventHandler onIdle = (sender, e) =>
            {
                lock (Idle)
                {
                    if (_dispatched && (_depth == 0 || DialogWaiting()))
                    {
                        Idle.Set();
                    }
                }
            };

            var dispatcher = new Thread(() =>
            {
                while (true)
                {
                    Idle.WaitOne();
                    string line;
                    try
                    {
                        line = _pending.Take();
                    }
                    catch (InvalidOperationException)
                    {
                        invoker.BeginInvoke(new Action(context.ExitThread));
                        return;
                    }

                    lock (Idle)
                    {
                        _dispatched = false;
                        Idle.Reset();
                    }

                    invoker.BeginInvoke(new Action(() =>
                    {
                        _dispatched = true;
                        Execute(line);
                    }));
                }
            }) { IsBackground = true };

            System.Windows.Forms.Application.Idle += onIdle;
            _dispatched = true;
            Idle.Reset();
            reader.Start();
            dispatcher.Start();
            try
            {
                System.Windows.Forms.Application.Run(context);
            }
            finally
            {
                System.Windows.Forms.Application.Idle -= onIdle;
                invoker.Dispose();
            }
        }

        public static void Execute(string line)
        {
            var text = (line ?? string.Empty).Trim();
            if (text.Length == 0 || text.StartsWith(";", StringComparison.Ordinal))
            {
                return;
            }

            Output.WriteLine();
            Output.WriteLine("Kommando: " + text);
            // The rest of the line after the first space becomes a single input line, spaces
            // included, whereas at AutoCAD's command line a space acts as Enter and splits the
            // answers.
            var space = text.IndexOf(' ');
            if (space > 0)
            {
                PushInput(new[] { text.Substring(space + 1) });
                text = text.Substring(0, space);
            }

            _depth++;
            try
            {
                Run(text);
            }
            finally
            {
                _depth--;
            }

            lock (Pushed)
            {
                Pushed.Clear();
            }
        }

        private static bool DialogWaiting()
        {
            return System.Windows.Forms.Application.OpenForms.Cast<Form>().Any(f => f.Modal && f.Visible && f.DialogResult == DialogResult.None);
        }

        public static void Quit()
        {
            ApplicationServices.Core.Application.OnQuitWillStart();
        }

        private static object InstanceOf(Type type)
        {
            if (!Instances.TryGetValue(type, out var instance))
            {
                instance = Activator.CreateInstance(type);
                Instances.Add(type, instance);
            }

            return instance;
        }
    }
}
