/*
 * Holds parametric geometry: 2D and 3D points, plus lines, polylines and four-point surfaces built
 * from them. Each point stores an offset from an optional parent point and a list of parameter
 * values. A coordinate is resolved in two steps: the point's own offset is scaled by the ratio of
 * a supplied parameter value to the point's stored value, then the parent's coordinate is added
 * recursively. Point2D resolves against feature-type parameters and Point3D against feature
 * parameters. Classes marked for Newtonsoft reference handling write a shared object once and
 * refer to it afterwards, so shared points stay shared after a round trip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Newtonsoft.Json;

namespace ValvaVo
{
    /// <summary>
    /// Endpoints may be shared with other lines; Point2D's reference handling keeps that sharing
    /// through serialization.
    /// </summary>
    [JsonObject(IsReference = true)]
    public class Line2D
    {
        public Line2D(Point2D pointFrom, Point2D pointTo)
        {
            PointFrom = pointFrom;
            PointTo = pointTo;
        }

        public Point2D PointFrom { get; set; }

        public Point2D PointTo { get; set; }
    }

    [JsonObject(IsReference = true)]
    public class Point2D
    {
        // ถ้ามี ให้ ParentPoint เป็นจุดอ้างอิง
        public Point2D ParentPoint { get; set; }
        /// <summary>
        /// Serialized with the point. Each entry's Value is the divisor in X and Y, the value
        /// against which DeltaX and DeltaY are scaled.
        /// </summary>
        [JsonProperty]public List<FeatureTypeAttributeParam> AttributeParams { get; set; } = new();

        public double DeltaX { get; set; }
        public double DeltaY { get; set; }

        /// <summary>
        /// Example: take DeltaX 100, an entry of an X-flagged type with Value 2, and a matching
        /// supplied value 3. The offset becomes 100 * 3 / 2 = 150, and with a parent at X 10 the
        /// result is 160.
        /// </summary>
        public double X(List<FeatureTypeAttributeParam> attributeParams)
        {
            var dX = DeltaX;
            foreach (var p in AttributeParams)
            {
                if (p.AttributeType is AttributeTypeParam { X: true } attributeTypeParam)
                {
                    // Matches by AttributeTypeGuid and takes the first match, so later duplicates
                    // in the supplied list are ignored.
                    var featureTypeParam = attributeParams.FirstOrDefault(a =>
                        a.AttributeTypeGuid == attributeTypeParam.AttributeTypeGuid);
                    // A missing value, or one within 0.00001 of zero, leaves the offset unscaled
                    // instead of collapsing it to zero.
                    if (featureTypeParam != null && Math.Abs(featureTypeParam.Value) > 0.00001)
                    {
                        // Several flagged entries multiply in turn, so two entries that each
                        // double the ratio quadruple the offset.
                        dX *= featureTypeParam.Value / p.Value;
                    }
                }
            }

            // The parent is resolved with the same supplied list, so a shared parameter scales
            // every level of the chain. The chain of parents must end in null.
            return ParentPoint == null ? dX : ParentPoint.X(attributeParams) + dX;
        }

        /// <summary>
        /// Same scheme as X, using DeltaY and the Y flag.
        /// </summary>
        public double Y(List<FeatureTypeAttributeParam> attributeParams)
        {
            var dY = DeltaY;
            foreach (var p in AttributeParams)
            {
                if (p.AttributeType is AttributeTypeParam { Y: true } attributeTypeParam)
                {
                    var featureTypeParam = attributeParams.FirstOrDefault(a =>
                        a.AttributeTypeGuid == attributeTypeParam.AttributeTypeGuid);
                    if (featureTypeParam != null && Math.Abs(featureTypeParam.Value) > 0.00001)
                    {
                        dY *= featureTypeParam.Value / p.Value;
                    }
                }
            }

            return ParentPoint == null ? dY : ParentPoint.Y(attributeParams) + dY;
        }
    }

    [JsonObject(IsReference = true)]
    public class Point3D
    {
        public Point3D()
        {
            
        }

        /// <summary>
        /// Keeps the caller's list itself, so later changes to that list change how this point
        /// resolves.
        /// </summary>
        public Point3D(List<FeatureTypeAttributeParam> attributeParams)
        {
            AttributeParams = attributeParams;
        }

        public Point3D(double x, double y, double z, List<FeatureTypeAttributeParam> attributeParams) : this(
            attributeParams)
        {
            DeltaX = x;
            DeltaY = y;
            DeltaZ = z;
        }

        /// <summary>
        /// Leaves AttributeParams empty, so coordinates resolve to the plain offsets plus any
        /// parent's coordinates.
        /// </summary>
        public Point3D(int id, double x, double y, double z)
        {
            Id = id;
            DeltaX = x;
            DeltaY = y;
            DeltaZ = z;
        }

        // ถ้ามี ให้ ParentPoint เป็นจุดอ้างอิง
        [JsonProperty] public Point3D ParentPoint { get; set; }

        /// <summary>
        /// Not serialized, so a deserialized point starts with an empty list and resolves to
        /// unscaled offsets until the list is filled again.
        /// </summary>
        [JsonIgnore] public List<FeatureTypeAttributeParam> AttributeParams { get; set; } = new();

        [JsonProperty]
        internal List<Guid> AttributeParamAttributeGuids { get; set; } = new();

        [JsonProperty] public int Id { get; set; }

        [JsonProperty] public double DeltaX { get; set; }
        [JsonProperty] public double DeltaY { get; set; }
        [JsonProperty] public double DeltaZ { get; set; }

        /// <summary>
        /// True when this point or any ancestor carries a parameter of the given type, regardless
        /// of that type's axis flags.
        /// </summary>
        public bool IsAttributeTypeDependence(Guid attributeTypeGuid)
        {
            if (AttributeParams.Any(a => a.AttributeTypeGuid == attributeTypeGuid))
            {
                return true;
            }

            return ParentPoint != null && ParentPoint.IsAttributeTypeDependence(attributeTypeGuid);
        }

        /// <summary>
        /// Works like Point2D.X but looks values up among a feature's own parameters. An entry
        /// whose AttributeType is null fails the pattern match and is skipped.
        /// </summary>
        public double X(List<FeatureAttributeParam> attributeParams)
        {
            var dX = DeltaX;
            foreach (var p in AttributeParams)
            {
                if (p.AttributeType is AttributeTypeParam { X: true } attributeTypeParam)
                {
                    var featureParam =
                        attributeParams.FirstOrDefault(a => a.AttributeTypeGuid == attributeTypeParam.AttributeTypeGuid);
                    if (featureParam != null && Math.Abs(featureParam.Value) > 0.00001)
                    {
                        dX *= featureParam.Value / p.Value;
                    }
                }
            }

            return ParentPoint == null ? dX : ParentPoint.X(attributeParams) + dX;
        }

        public double Y(List<FeatureAttributeParam> attributeParams)
        {
            var dY = DeltaY;
            foreach (var p in AttributeParams)
            {
                if (p.AttributeType is AttributeTypeParam { Y: true } attributeTypeParam)
                {
                    var featureParam =
                        attributeParams.FirstOrDefault(a => a.AttributeTypeGuid == attributeTypeParam.AttributeTypeGuid);
                    if (featureParam != null && Math.Abs(featureParam.Value) > 0.00001)
                    {
                        dY *= featureParam.Value / p.Value;
                    }
                }
            }

            return ParentPoint == null ? dY : ParentPoint.Y(attributeParams) + dY;
        }

        /// <summary>
        /// Same scheme on the Z axis, which Point2D lacks.
        /// </summary>
        public double Z(List<FeatureAttributeParam> attributeParams)
        {
            var dZ = DeltaZ;
            foreach (var p in AttributeParams)
            {
                if (p.AttributeType is AttributeTypeParam { Z: true } attributeTypeParam)
                {
                    var featureParam =
                        attributeParams.FirstOrDefault(a => a.AttributeTypeGuid == attributeTypeParam.AttributeTypeGuid);
                    if (featureParam != null && Math.Abs(featureParam.Value) > 0.00001)
                    {
                        dZ *= featureParam.Value / p.Value;
                    }
                }
            }

            return ParentPoint == null ? dZ : ParentPoint.Z(attributeParams) + dZ;
        }
    }

    [JsonObject(IsReference = true)]
    public class Polyline
    {
        public bool IsClosed { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Starts empty, so vertices can be added without a null check.
        /// </summary>
        public List<Vertex> Vertices { get; set; } = new();
    }

    public class Vertex
    {
        public Point3D Point3D { get; set; }

        public Point3D CenterPoint3D { get; set; }
    }

    [JsonObject(IsReference = true)]
    public class Surface
    {
        public Surface()
        {
        }

        /// <summary>
        /// Stores the four corners as given; shared Point3D instances keep their reference identity
        /// when serialized.
        /// </summary>
        public Surface(int id, Point3D p1, Point3D p2, Point3D p3, Point3D p4)
        {
            Id = id;
            P1 = p1;
            P2 = p2;
            P3 = p3;
            P4 = p4;
        }

        public int Id { get; set; }

        public Point3D P1 { get; set; }
        public Point3D P2 { get; set; }
        public Point3D P3 { get; set; }
        public Point3D P4 { get; set; }
    }
}
