// Stands in for AutoCAD's Autodesk.AutoCAD.Windows.PaletteSet: a WinForms window with one tab per palette.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Windows
{
    [Flags]
    public enum DockSides
    {
        None = 0,
        Left = 0x1000,
        Right = 0x2000,
        Top = 0x4000,
        Bottom = 0x8000
    }

    [Flags]
    public enum PaletteSetStyles
    {
        ShowPropertiesMenu = 0x2,
        ShowAutoHideButton = 0x4,
        ShowCloseButton = 0x8,
        NameEditable = 0x10,
        ShowTabForSingle = 0x40,
        UsePaletteNameAsTitleForSingle = 0x80,
        Snappable = 0x20
    }

    public partial class Palette
    {
        internal Palette(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public partial class PaletteSet
    {
        private readonly Form _window;
        private readonly TabControl _tabs;

        public PaletteSet(string name, Guid toolId)
        {
            Name = name;
            Id = toolId;
            _tabs = new TabControl { Dock = DockStyle.Fill, Name = "tabs" };
            _window = new Form
            {
                Name = "PaletteSet",
                Text = name,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                Location = new Point(0, 0),
                Size = new Size(1200, 340)
            };
            _window.Controls.Add(_tabs);
            _window.FormClosing += (sender, e) =>
            {
                if (e.CloseReason != CloseReason.UserClosing)
                {
                    return;
                }

                e.Cancel = true;
                _window.Hide();
            };
        }

        public string Name { get; }

        public Guid Id { get; }

        /// <summary>
        /// Dock and Style are only stored; the window neither docks nor changes its buttons as
        /// AutoCAD's palette set does.
        /// </summary>
        public DockSides Dock { get; set; }

        public PaletteSetStyles Style { get; set; }

        public Icon Icon
        {
            get => _window.Icon;
            set => _window.Icon = value;
        }

        public Size MinimumSize
        {
            get => _window.MinimumSize;
            set => _window.MinimumSize = value;
        }

        public bool Visible
        {
            get => _window.Visible;
            set
            {
                if (value)
                {
                    _window.Show();
                    _window.Activate();
                }
                else
                {
                    _window.Hide();
                }
            }
        }

        public Palette Add(string name, Control control)
        {
            var page = new TabPage(name) { Name = name };
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            _tabs.TabPages.Add(page);
            return new Palette(name);
        }
    }
}
