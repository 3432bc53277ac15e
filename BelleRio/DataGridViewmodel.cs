/*
 * Holds plain view-model classes for grid rows: attribute rows, point-attribute rows, surface
 * rows, and polylines with their vertices. PolylineViewModel is built from a Polyline and creates
 * one VertexViewModel per vertex, and each vertex's ToString output feeds the polyline's Points
 * text. Only some properties raise change notifications through SetProperty. The others are plain
 * auto-properties, so later changes to them do not reach bindings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using ValvaVo;

namespace BelleRio
{
    public class SurfaceViewModel
    {
        public int Id { get; set; }
        public int P1 { get; set; }
        public int P2 { get; set; }
        public int P3 { get; set; }
        public int P4 { get; set; }
    }

    /// <summary>
    /// Selected and InitValue notify on change, so changes to them reach bindings. Name, X, Y, Z
    /// and the two guids do not notify.
    /// </summary>
    public class AttributeViewModel : ObservableValidator
    {
        private double _initValue;
        private bool _selected;

        public bool Selected
        {
            get { return _selected; }
            set { SetProperty(ref _selected, value); }
        }

        public string Name { get; set; }

        public double InitValue
        {
            get { return _initValue; }
            set { SetProperty(ref _initValue, value); }
        }
        public bool X { get; set; }
        public bool Y { get; set; }
        public bool Z { get; set; }
        public Guid AttributeGuid { get; set; }
        public Guid AttributeTypeGuid { get; set; }
    }

    public class PointAttributeViewModel : ObservableValidator
    {
        private bool? _depended;
        public string Name { get; set; }
        public double InitValue { get; set; }
        public bool? Depended
        {
            get { return _depended; }
            // DependedText is also raised because it is derived from Depended and has no backing
            // field of its own; without this, bound text would show the old value.
            set { SetProperty(ref _depended, value); OnPropertyChanged(nameof(DependedText)); }
        }

        public string DependedText
        {
            get
            {
                if (Depended == null) { return "(null)"; }
                if (Depended == true) { return "true"; }
                    return "false";
            }
        }

        public Guid AttributeGuid { get; set; }
    }

    public class PolylineViewModel
    {
        public List<VertexViewModel> Vertices { get; private set; } = new();

        public PolylineViewModel()
        {
        }

        /// <summary>
        /// A null polyline leaves an empty vertex list, Id at 0 and IsClosed false.
        /// </summary>
        public PolylineViewModel(Polyline polyline)
        {
            if (polyline is null) { return; }

            Id = polyline.Id;
            IsClosed = polyline.IsClosed;

            foreach (Vertex vertex in polyline.Vertices)
            {
                Vertices.Add(new VertexViewModel()
                {
                    PointId = vertex.Point3D.Id,
                    CenterPointId = vertex.CenterPoint3D?.Id
                });
            }
        }

        public int Id { get; set; }

        /// <summary>
        /// Rebuilt on each read. For vertex 5 with no center and vertex 7 with center 3, it gives
        /// "5, 7 (3)".
        /// </summary>
        public string Points
        {
            get { return string.Join(", ", Vertices.Select(v => v.ToString()).ToList()); }
        }

        public bool IsClosed { get; set; }
    }

    public class VertexViewModel
    {
        public int PointId { get; set; }

        public int? CenterPointId { get; set; }

        public override string ToString()
        {
            if (CenterPointId != null)
            {
                return $"{PointId} ({CenterPointId})";
            }
            return $"{PointId}";
        }
    }
}
