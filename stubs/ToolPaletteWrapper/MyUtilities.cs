// Stands in for AutoCAD's tool palette wrapper (ToolPaletteWrapper.MyUtilities, a native wrapper round the tool palette
// manager): the palette groups, their sub-groups and palettes are kept in memory for the session.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ToolPaletteWrapper
{
    public partial class MyUtilities
    {
        private const string AllPalettes = "Alle paletter";
        private static MyUtilities _instance;
        private readonly List<PaletteGroup> _groups = new List<PaletteGroup>();

        private MyUtilities()
        {
        }

        public static MyUtilities GetInstance()
        {
            return _instance ?? (_instance = new MyUtilities());
        }

        private string _activeGroup = AllPalettes;

        public bool SetupToolPaletteGroup(string groupName, string paletteName)
        {
            if (string.IsNullOrEmpty(groupName) || string.IsNullOrEmpty(paletteName))
            {
                return false;
            }

            GetOrAdd(_groups, groupName).AddPalette(paletteName);
            return true;
        }

        public bool SetupToolPaletteGroup(string groupName, string subGroupName, string paletteName)
        {
            if (string.IsNullOrEmpty(groupName) || string.IsNullOrEmpty(subGroupName) || string.IsNullOrEmpty(paletteName))
            {
                return false;
            }

            var group = GetOrAdd(_groups, groupName);
            GetOrAdd(group.SubGroups, subGroupName).AddPalette(paletteName);
            return true;
        }

        public bool SetActivePaletteGroup(string groupName)
        {
            var group = Find(_groups, groupName);
            if (group == null)
            {
                return false;
            }

            _activeGroup = group.Name;
            return true;
        }

        public bool SetActivePaletteGroup(string groupName, string paletteName)
        {
            var group = Find(_groups, groupName);
            if (group == null || !group.Contains(paletteName))
            {
                return false;
            }

            _activeGroup = group.Name;
            return true;
        }

        public void SetAllPaletteGroup()
        {
            _activeGroup = AllPalettes;
        }

        public void InitTortazoToolPaletteGroup()
        {
            _groups.Clear();
        }

        private static PaletteGroup GetOrAdd(List<PaletteGroup> groups, string name)
        {
            var group = groups.FirstOrDefault(g => Same(g.Name, name));
            if (group == null)
            {
                group = new PaletteGroup(name);
                groups.Add(group);
            }

            return group;
        }

        private static PaletteGroup Find(IEnumerable<PaletteGroup> groups, string name)
        {
            foreach (var group in groups)
            {
                if (Same(group.Name, name))
                {
                    return group;
                }

                var found = Find(group.SubGroups, name);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        private static bool Same(string a, string b)
        {
            return string.Compare(a, b, StringComparison.OrdinalIgnoreCase) == 0;
        }

        private sealed class PaletteGroup
        {
            public PaletteGroup(string name)
            {
                Name = name;
            }

            public string Name { get; }
            public List<PaletteGroup> SubGroups { get; } = new List<PaletteGroup>();
            public List<string> Palettes { get; } = new List<string>();

            public void AddPalette(string paletteName)
            {
                if (!Palettes.Any(p => Same(p, paletteName)))
                {
                    Palettes.Add(paletteName);
                }
            }

            public bool Contains(string paletteName)
            {
                return Palettes.Any(p => Same(p, paletteName)) || SubGroups.Any(g => g.Contains(paletteName));
            }
        }
    }
}
