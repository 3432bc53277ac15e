/*
 * An editing view model for one parametric feature type. The two-argument constructor copies the
 * stored entity's name, insertion point settings, attributes, points, polylines, surfaces, array
 * data and section data into observable collections. Save writes them back and calls SaveChanges
 * once at the end. Points are keyed by integer Id, and polylines and surfaces refer to points by
 * that Id; Save resolves those Ids against the stored points, so it writes points before any
 * polyline or surface. The point attribute checkboxes are recomputed from SelectedPoints, and
 * CheckedPointAttribute applies a checkbox state back to every selected point.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ValvaVo;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace BelleRio
{
	/// <summary>
	/// Name is validated with Required because its setter passes true to SetProperty, so validation
	/// runs on every assignment, including the copy made in the constructor.
	/// </summary>
	public class FeatureTypeParamViewModel : ObservableValidator
	{
		/// <summary>
		/// Used by PointAdd: two points count as the same point when each absolute coordinate
		/// differs by less than 0.0001.
		/// </summary>
		private const double TOLERANCE = 0.0001;
		/// <summary>
		/// The entity that the constructor reads from and that Save writes into.
		/// </summary>
		private readonly FeatureTypeParametric _featureTypeParametric;

		[Required]
		public string Name { get => _name; set => SetProperty(ref _name, value, true); }
		public string Description { get => _description; set => SetProperty(ref _description, value); }
		public FeatureTypeParametric.InsertionPointXEnum InsertionPointX { get; set; }
		public FeatureTypeParametric.InsertionPointYEnum InsertionPointY { get; set; }
		public FeatureTypeParametric.InsertionPointZEnum InsertionPointZ { get; set; }
		/// <summary>
		/// These identify the feature attributes bound to the x, y and z expressions. They stay at
		/// their default when the stored entity has no such attribute.
		/// </summary>
		public Guid AttributeXGuid { get; set; }
		public Guid AttributeYGuid { get; set; }
		public Guid AttributeZGuid { get; set; }
		/// <summary>
		/// Holds one entry per attribute type in the model context, in context order. Selected
		/// marks the types already linked to this feature type.
		/// </summary>
		public List<AttributeViewModel> Attributes { get; set; }

		private string _name;
		private string _description;
		private readonly ModelContext _modelContext;
		/// <summary>
		/// Initialized here so the constructor can subscribe to its CollectionChanged event before
		/// any selection happens.
		/// </summary>
		private ObservableCollection<PointViewModel> _selectedPoints = new ObservableCollection<PointViewModel>();

		/// <summary>
		/// Leaves the entity and the context unset. Save dereferences both, so it needs an instance
		/// built with the two-argument constructor.
		/// </summary>
		public FeatureTypeParamViewModel()
		{
		}

		public FeatureTypeParamViewModel(FeatureTypeParametric featureTypeParametric, ModelContext modelContext)
		{
			_featureTypeParametric = featureTypeParametric ?? throw new ArgumentNullException(nameof(featureTypeParametric));
			_modelContext = modelContext ?? throw new ArgumentNullException(nameof(modelContext));

			Name = _featureTypeParametric.Name;
			Description = _featureTypeParametric.Description;
			InsertionPointX = _featureTypeParametric.InsertionPointX;
			InsertionPointY = _featureTypeParametric.InsertionPointY;
			InsertionPointZ = _featureTypeParametric.InsertionPointZ;

			Attributes = new List<AttributeViewModel>();
			foreach (var attributeType in _modelContext.AttributeTypes)
			{
				// An unlinked attribute type gets a fresh Guid here. If the user later selects it,
				// Save creates the feature attribute under this same Guid.
				var attributeVm = new AttributeViewModel()
				{
					Name = attributeType.Name,
					AttributeGuid = Guid.NewGuid(),
					AttributeTypeGuid = attributeType.AttributeTypeGuid
				};
				if (attributeType is AttributeTypeParam attributeParam)
				{
					attributeVm.X = attributeParam.X;
					attributeVm.Y = attributeParam.Y;
					attributeVm.Z = attributeParam.Z;
				}

				// The match is by attribute type. When a link exists, its AttributeGuid replaces
				// the fresh one, because Save looks attributes up by AttributeGuid. Only the first
				// link for each type is used.
				var featureTypeAttribute = _featureTypeParametric.Attributes.FirstOrDefault(a => a.AttributeType.AttributeTypeGuid == attributeType.AttributeTypeGuid);
				if (featureTypeAttribute != null)
				{
					attributeVm.AttributeGuid = featureTypeAttribute.AttributeGuid;
					attributeVm.Selected = true;
					if (featureTypeAttribute is FeatureTypeAttributeParam featureTypeAttributeParam)
					{
						attributeVm.InitValue = featureTypeAttributeParam.Value;
					}
				}
				Attributes.Add(attributeVm);
			}

			if (_featureTypeParametric.FeatureTypeAttributeY != null)
			{
				AttributeYGuid = _featureTypeParametric.FeatureTypeAttributeY.AttributeGuid;
			}
			if (_featureTypeParametric.FeatureTypeAttributeX != null)
			{
				AttributeXGuid = _featureTypeParametric.FeatureTypeAttributeX.AttributeGuid;
			}
			if (_featureTypeParametric.FeatureTypeAttributeZ != null)
			{
				AttributeZGuid = _featureTypeParametric.FeatureTypeAttributeZ.AttributeGuid;
			}
			// UpdatePointAttributes recomputes the checkbox states whenever points are added to or
			// removed from the selection.
			SelectedPoints.CollectionChanged += (sender, args) => UpdatePointAttributes();

			// A first pass creates every point view model, and a second pass wires the parents.
			// This lets a parent appear after its child in the stored order.
			foreach (var point in featureTypeParametric.Points)
			{
				var pointGuids = point.AttributeParams.Select(a => a.AttributeGuid).ToList();
				var pointVm = new PointViewModel()
				{
					Id = point.Id,
					DeltaX = point.DeltaX,
					DeltaY = point.DeltaY,
					DeltaZ = point.DeltaZ,
					AttributeGuids = pointGuids
				};
				Points.Add(pointVm);
			}
			foreach (var point in featureTypeParametric.Points.Where(p => p.ParentPoint != null))
			{
				if (point.ParentPoint != null)
				{
					var pointVm = Points.FirstOrDefault(p => p.Id == point.Id);
					if (pointVm != null)
					{
						// If the parent's Id has no view model, Parent stays null and the point's
						// coordinates become absolute.
						var parentPoint = Points.FirstOrDefault(p => p.Id == point.ParentPoint.Id);
						if (parentPoint != null)
						{
							pointVm.Parent = parentPoint;
						}
					}
				}
			}

			foreach (var polyline in featureTypeParametric.Polylines)
			{
				Polylines.Add(new PolylineViewModel(polyline));
			}
			foreach (var surface in featureTypeParametric.Surfaces)
			{
				// A surface is loaded only when all four corners are set. Save clears and rebuilds
				// Surfaces, so an incomplete surface is dropped from the entity on the next Save.
				if (surface.P1 != null && surface.P2 != null && surface.P3 != null && surface.P4 != null)
				{
					Surfaces.Add(
						new SurfaceViewModel()
						{
							Id = surface.Id,
							P1 = surface.P1.Id,
							P2 = surface.P2.Id,
							P3 = surface.P3.Id,
							P4 = surface.P4.Id
						});
				}
			}

			// These array settings are plain values, copied as they are in both directions.
			ArrayDistance = featureTypeParametric.ArrayDistance;
			ArrayGapFirst = featureTypeParametric.ArrayGapFirst;
			ArrayGap = featureTypeParametric.ArrayGap;
			foreach (var polyline in featureTypeParametric.ArrayPolylines)
			{
				ArrayPolylines.Add(new PolylineViewModel(polyline));
			}
			foreach (var surface in featureTypeParametric.ArraySurfaces)
			{
				if (surface.P1 != null && surface.P2 != null && surface.P3 != null && surface.P4 != null)
				{
					ArraySurfaces.Add(
						new SurfaceViewModel()
						{
							Id = surface.Id,
							P1 = surface.P1.Id,
							P2 = surface.P2.Id,
							P3 = surface.P3.Id,
							P4 = surface.P4.Id
						});
				}

			}

			// Section outlines and section holes are loaded the same way as the profile polylines.
			foreach (var polyline in featureTypeParametric.Sections)
			{
				Sections.Add(new PolylineViewModel(polyline));
			}
			foreach (var polyline in featureTypeParametric.SectionHoles)
			{
				SectionHoles.Add(new PolylineViewModel(polyline));
			}
			SectionRadiusInner = featureTypeParametric.SectionRadiusInner;
		}

		/// <summary>
		/// Writes in a fixed order: attributes, axis attributes, points, then polylines and
		/// surfaces, which look up stored points by Id, then array and section data, and finally
		/// one SaveChanges.
		/// </summary>
		public void Save()
		{
			_featureTypeParametric.Name = Name.Trim();
			// A null or empty Description is stored as an empty string; any other value is
			// trimmed.
			_featureTypeParametric.Description = string.IsNullOrEmpty(Description) ? string.Empty : Description.Trim();
			_featureTypeParametric.InsertionPointX = InsertionPointX;
			_featureTypeParametric.InsertionPointY = InsertionPointY;
			_featureTypeParametric.InsertionPointZ = InsertionPointZ;

			// Атрибуты типа фигуры
			foreach (var attributeViewModel in Attributes)
			{
				// An attribute view model whose type is no longer in the context is skipped, which
				// leaves any existing link untouched.
				var atype = _modelContext.AttributeTypes.FirstOrDefault(at => at.AttributeTypeGuid == attributeViewModel.AttributeTypeGuid);
				if (atype != null)
				{
					var featureTypeAttribute = _featureTypeParametric.Attributes.FirstOrDefault(a => a.AttributeGuid == attributeViewModel.AttributeGuid);
					if (attributeViewModel.Selected)
					{
						// For a parametric type, Save creates the attribute or updates its Value
						// from InitValue. For a string type, it only creates the attribute, with a
						// fixed initial value; an existing string attribute is left unchanged.
						// Other types are ignored.
						if (atype is AttributeTypeParam)
						{
							if (featureTypeAttribute == null)
							{
								featureTypeAttribute = new FeatureTypeAttributeParam()
								{
									AttributeGuid = attributeViewModel.AttributeGuid,
									AttributeType = atype,
									FeatureType = _featureTypeParametric,
									Value = attributeViewModel.InitValue
								};
								// The new attribute is added to the context's Attributes, with its
								// FeatureType set to this entity.
								_modelContext.Attributes.Add(featureTypeAttribute);
							}
							else
							{
								if (featureTypeAttribute is FeatureTypeAttributeParam featureTypeAttributeParam)
								{
									featureTypeAttributeParam.Value = attributeViewModel.InitValue;
								}
							}
						}
						else if (atype is AttributeTypeString)
						{
							if (featureTypeAttribute == null)
							{
								featureTypeAttribute = new FeatureTypeAttributeString()
								{
									AttributeGuid = attributeViewModel.AttributeGuid,
									AttributeType = atype,
									FeatureType = _featureTypeParametric,
									Value = "StringValue?"
								};
								_modelContext.Attributes.Add(featureTypeAttribute);
							}
						}
					}
					else
					{
						// A deselected attribute that was linked is removed from both the entity
						// and the context.
						if (featureTypeAttribute != null)
						{
							_featureTypeParametric.Attributes.Remove(featureTypeAttribute);
							_modelContext.Attributes.Remove(featureTypeAttribute);
						}
					}
				}
			}

			// Атрибуты для Expression (x, y, z) фигуры 
			if (_featureTypeParametric.Attributes.FirstOrDefault(a => a.AttributeGuid == AttributeXGuid) is FeatureTypeAttributeParam featureTypeAttributeX)
			{
				// An axis is reassigned only when its Guid matches a parametric attribute.
				// Otherwise the entity keeps its previous axis attribute.
				_featureTypeParametric.FeatureTypeAttributeX = featureTypeAttributeX;
			}
			if (_featureTypeParametric.Attributes.FirstOrDefault(a => a.AttributeGuid == AttributeYGuid) is FeatureTypeAttributeParam featureTypeAttributeY)
			{
				_featureTypeParametric.FeatureTypeAttributeY = featureTypeAttributeY;
			}
			if (_featureTypeParametric.Attributes.FirstOrDefault(a => a.AttributeGuid == AttributeZGuid) is FeatureTypeAttributeParam featureTypeAttributeZ)
			{
				_featureTypeParametric.FeatureTypeAttributeZ = featureTypeAttributeZ;
			}

			// Точки
			var ids = Points.Select(p => p.Id).ToList();
			// ToList takes the list of points to remove first, so the entity's Points is not
			// changed while it is being enumerated.
			var pointsToRemove = _featureTypeParametric.Points.Where(p => !ids.Contains(p.Id)).ToList();
			foreach (var p in pointsToRemove)
			{
				_featureTypeParametric.Points.Remove(p);
			}

			foreach (var point in Points)
			{
				// This is an upsert by Id: existing stored points are updated in place, and new
				// Ids get a new Point3D.
				var storedPoint = _featureTypeParametric.Points.FirstOrDefault(p => p.Id == point.Id);
				if (storedPoint == null)
				{
					storedPoint = new Point3D();
					storedPoint.Id = point.Id;
					_featureTypeParametric.Points.Add(storedPoint);
				}
				storedPoint.DeltaX = point.DeltaX;
				storedPoint.DeltaY = point.DeltaY;
				storedPoint.DeltaZ = point.DeltaZ;

				if (point.Parent != null)
				{
					// The parent is found only if it was already stored or appeared earlier in
					// Points. If it is not found, the previous ParentPoint is kept.
					var parentPoint = _featureTypeParametric.Points.FirstOrDefault(p => p.Id == point.Parent.Id);
					if (parentPoint != null)
					{
						storedPoint.ParentPoint = parentPoint;
					}
				}
				else
				{
					storedPoint.ParentPoint = null;
				}

				// The point's attribute list is rebuilt from its Guids. Guids that do not match a
				// parametric attribute of this feature type are dropped.
				storedPoint.AttributeParams.Clear();
				foreach (var attributeGuid in point.AttributeGuids)
				{
					var pointAttribute = _featureTypeParametric.Attributes.FirstOrDefault(a => a.AttributeGuid == attributeGuid);
					if (pointAttribute != null)
					{
						if (pointAttribute is FeatureTypeAttributeParam pointAttributeParam)
						{
							storedPoint.AttributeParams.Add(pointAttributeParam);
						}
					}
				}
			}

			// Контур профиля
			_featureTypeParametric.Polylines.Clear();
			// This counter is used as the polyline Id. Polylines are renumbered by position from 1
			// in each collection; for example, three polylines get the Ids 1, 2 and 3.
			var vertexId = 1;
			foreach (var polylineVm in Polylines)
			{
				var polyline = PolylineSave(vertexId, polylineVm);
				_featureTypeParametric.Polylines.Add(polyline);
				vertexId++;
			}

			// Сечение профиля
			_featureTypeParametric.Sections.Clear();
			vertexId = 1;
			foreach (var polylineVm in Sections)
			{
				var polyline = PolylineSave(vertexId, polylineVm);
				_featureTypeParametric.Sections.Add(polyline);
				vertexId++;
			}

			// Сечение внутреннего профиля
			_featureTypeParametric.SectionHoles.Clear();
			vertexId = 1;
			foreach (var polylineVm in SectionHoles)
			{
				var polyline = PolylineSave(vertexId, polylineVm);
				_featureTypeParametric.SectionHoles.Add(polyline);
				vertexId++;
			}
			_featureTypeParametric.SectionRadiusInner = SectionRadiusInner;

			// Сетка в каркасе
			_featureTypeParametric.Surfaces.Clear();
			// Surfaces are renumbered from 1. A corner whose point Id is not among the stored
			// points stays unset.
			var surfaceId = 1;
			foreach (var surfaceVm in Surfaces)
			{
				var surface = new Surface() { Id = surfaceId };
				var point = _featureTypeParametric.Points.FirstOrDefault(p => p.Id == surfaceVm.P1);
				if (point != null)
				{
					surface.P1 = point;
				}
				point = _featureTypeParametric.Points.FirstOrDefault(p => p.Id == surfaceVm.P2);
				if (point != null)
				{
					surface.P2 = point;
				}
				point = _featureTypeParametric.Points.FirstOrDefault(p => p.Id == surfaceVm.P3);
				if (point != null)
				{
					surface.P3 = point;
				}
				point = _featureTypeParametric.Points.FirstOrDefault(p => p.Id == surfaceVm.P4);
				if (point != null)
				{
					surface.P4 = point;
				}
				_featureTypeParametric.Surfaces.Add(surface);
				surfaceId++;
			}



			//Проивольный массив
			_featureTypeParametric.ArrayDistance = ArrayDistance;
			_featureTypeParametric.ArrayGapFirst = ArrayGapFirst;
			_featureTypeParametric.ArrayGap = ArrayGap;

			// Контур профиля
			_featureTypeParametric.ArrayPolylines.Clear();
			vertexId = 1;
			foreach (var polylineVm in ArrayPolylines)
			{
				var polyline = PolylineSave(vertexId, polylineVm);
				_featureTypeParametric.ArrayPolylines.Add(polyline);
				vertexId++;
			}

			// Сетка в каркасе
			_featureTypeParametric.ArraySurfaces.Clear();
			// Array surfaces resolve their corners against the same shared Points collection as
			// the main surfaces.
			surfaceId = 1;
			foreach (var surfaceVm in ArraySurfaces)
			{
				var surface = new Surface() { Id = surfaceId };
				var point = _featureTypeParametric.Points.FirstOrDefault(p => p.Id == surfaceVm.P1);
				if (point != null)
				{
					surface.P1 = point;
				}
				point = _featureTypeParametric.Points.FirstOrDefault(p => p.Id == surfaceVm.P2);
				if (point != null)
				{
					surface.P2 = point;
				}
				point = _featureTypeParametric.Points.FirstOrDefault(p => p.Id == surfaceVm.P3);
				if (point != null)
				{
					surface.P3 = point;
				}
				point = _featureTypeParametric.Points.FirstOrDefault(p => p.Id == surfaceVm.P4);
				if (point != null)
				{
					surface.P4 = point;
				}
				_featureTypeParametric.ArraySurfaces.Add(surface);
				surfaceId++;
			}

			_modelContext.SaveChanges();
		}

		/// <summary>
		/// Builds a new Polyline with the given Id. A vertex whose point Id is not found is
		/// skipped. A center Id that is not found, or that is absent, leaves CenterPoint3D null.
		/// </summary>
		private Polyline PolylineSave(int polylineId, PolylineViewModel polylineVm)
		{

			var polyline = new Polyline()
			{
				Id = polylineId,
				IsClosed = polylineVm.IsClosed
			};
			foreach (var vertexVm in polylineVm.Vertices)
			{
				var point = _featureTypeParametric.Points.FirstOrDefault(p => p.Id == vertexVm.PointId);
				Point3D? pointCenter = null;
				if (vertexVm.CenterPointId.HasValue)
				{
					var centerPointId = vertexVm.CenterPointId.Value;
					pointCenter = _featureTypeParametric.Points.FirstOrDefault(p => p.Id == centerPointId);
				}

				if (point != null)
				{
					polyline.Vertices.Add(
						new Vertex()
						{
							Point3D = point,
							CenterPoint3D = pointCenter
						});
				}
			}
			return polyline;
		}

		/// <summary>
		/// Replacing the collection also recomputes the checkbox states immediately.
		/// </summary>
		public ObservableCollection<PointViewModel> SelectedPoints { get => _selectedPoints; set { SetProperty(ref _selectedPoints, value); UpdatePointAttributes(); } }
		/// <summary>
		/// These lists pair each insertion point enum value with its display text.
		/// </summary>
		public List<InsertionPointXEnumVm> InsertionPointXEnums { get; set; } = new List<InsertionPointXEnumVm>() {
			new InsertionPointXEnumVm(){Value=FeatureTypeParametric.InsertionPointXEnum.Left,Description="Left" },
			new InsertionPointXEnumVm(){Value=FeatureTypeParametric.InsertionPointXEnum.Center,Description="Center"},
			new InsertionPointXEnumVm(){Value=FeatureTypeParametric.InsertionPointXEnum.Right,Description="Right"}
		};
		public List<InsertionPointYEnumVm> InsertionPointYEnums { get; set; } = new List<InsertionPointYEnumVm>() {
			new InsertionPointYEnumVm(){Value=FeatureTypeParametric.InsertionPointYEnum.Front,Description="Front" },
			new InsertionPointYEnumVm(){Value=FeatureTypeParametric.InsertionPointYEnum.Center,Description="Center"},
			new InsertionPointYEnumVm(){Value=FeatureTypeParametric.InsertionPointYEnum.Back,Description="Back"}
		};
		public List<InsertionPointZEnumVm> InsertionPointZEnums { get; set; } = new List<InsertionPointZEnumVm>() {
			new InsertionPointZEnumVm(){Value=FeatureTypeParametric.InsertionPointZEnum.Bottom,Description="Bottom" },
			new InsertionPointZEnumVm(){Value=FeatureTypeParametric.InsertionPointZEnum.Center,Description="Center"},
			new InsertionPointZEnumVm(){Value=FeatureTypeParametric.InsertionPointZEnum.Top,Description="Top"}
		};
		/// <summary>
		/// This is the shared point list that polylines and surfaces reference by Id.
		/// </summary>
		public ObservableCollection<PointViewModel> Points { get; set; } = new ObservableCollection<PointViewModel>();
		public ObservableCollection<PolylineViewModel> Polylines { get; set; } = new ObservableCollection<PolylineViewModel>();
		public ObservableCollection<SurfaceViewModel> Surfaces { get; set; } = new ObservableCollection<SurfaceViewModel>();

		/// <summary>
		/// Свойства произвольного массива
		/// </summary>
		#region ArrayProperties
		public ObservableCollection<PolylineViewModel> ArrayPolylines { get; private set; } = new ObservableCollection<PolylineViewModel>();
		public ObservableCollection<SurfaceViewModel> ArraySurfaces { get; private set; } = new ObservableCollection<SurfaceViewModel>();
		public double ArrayDistance { get; set; }
		public double ArrayGapFirst { get; set; }
		public double ArrayGap { get; set; }
		#endregion

		/// <summary>
		/// Свойства сечения профиля
		/// </summary>
		#region SectionProperties
		public ObservableCollection<PolylineViewModel> Sections { get; private set; } = new ObservableCollection<PolylineViewModel>();
		public ObservableCollection<PolylineViewModel> SectionHoles { get; private set; } = new ObservableCollection<PolylineViewModel>();
		public double SectionRadiusInner { get; set; }

		#endregion
		/// <summary>
		/// Holds one checkbox entry per point-usable attribute. Depended carries three states:
		/// true, false, or null for a mixed selection.
		/// </summary>
		public ObservableCollection<PointAttributeViewModel> PointAttributes { get; set; } = new ObservableCollection<PointAttributeViewModel>();

		/// <summary>
		/// The list is filled from Attributes only while it is empty, and only with selected
		/// attributes whose InitValue is above zero. After that, later attribute changes do not
		/// rebuild it. Each entry's state is then derived from SelectedPoints.
		/// </summary>
		private void UpdatePointAttributes()
		{
			// Заполняем PointAttributes
			if (!PointAttributes.Any())
			{
				foreach (var attribute in Attributes)
				{
					if (attribute.Selected && attribute.InitValue > 0)
					{
						var pa = new PointAttributeViewModel()
						{
							Name = attribute.Name,
							InitValue = attribute.InitValue,
							Depended = default,
							AttributeGuid = attribute.AttributeGuid
						};
						PointAttributes.Add(pa);
					}
				}
			}

			foreach (var pointAttribute in PointAttributes)
			{
				bool present = false;
				bool absent = false;
				foreach (var point in SelectedPoints)
				{
					if (point.AttributeGuids.Contains(pointAttribute.AttributeGuid))
					{
						present = true;
					}
					else
					{
						absent = true;
					}
				}
				// Смотрим все точки, задать свойство checkbox
				if (present & absent)
				{
					pointAttribute.Depended = default;
				}
				else
				{
					if (present)
					{
						pointAttribute.Depended = true;
					}
					else
					{
						if (absent)
						{
							pointAttribute.Depended = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// A null state changes nothing. True adds the Guid to every selected point that lacks it;
		/// false removes it from every selected point that has it.
		/// </summary>
		public void CheckedPointAttribute(PointAttributeViewModel pointAttribute)
		{
			if (pointAttribute.Depended == null)
			{
				return;
			}
			foreach (var point in SelectedPoints)
			{
				if (pointAttribute.Depended == true)
				{
					if (!point.AttributeGuids.Contains(pointAttribute.AttributeGuid))
					{
						point.AttributeGuids.Add(pointAttribute.AttributeGuid);
					}
				}
				else
				{
					if (pointAttribute.Depended == false && point.AttributeGuids.Contains(pointAttribute.AttributeGuid))
					{
						point.AttributeGuids.Remove(pointAttribute.AttributeGuid);
					}
				}
			}
		}

		/// <summary>
		/// Coordinates are stored as offsets from Parent, and X, Y and Z are resolved recursively.
		/// For example, with a parent at X 10 and DeltaX 2, X is 12; without a parent, X equals
		/// DeltaX.
		/// </summary>
		public class PointViewModel
		{
			public int Id { get; set; }
			public double DeltaX { get; set; }
			public double DeltaY { get; set; }
			public double DeltaZ { get; set; }
			public PointViewModel? Parent { get; set; }
			public int? ParentId => Parent?.Id;
			public double X => Parent?.X + DeltaX ?? DeltaX;
			public double Y => Parent?.Y + DeltaY ?? DeltaY;
			public double Z => Parent?.Z + DeltaZ ?? DeltaZ;
			public List<Guid> AttributeGuids { get; set; } = new List<Guid>();
		}

		/// <summary>
		/// Returns an existing point whose absolute coordinates all lie within TOLERANCE of the
		/// given ones. Otherwise it creates a parentless point with those coordinates as deltas and
		/// Id set to the highest existing Id plus one; for example, Ids 1, 2 and 7 give 8, and an
		/// empty list gives 1.
		/// </summary>
		public PointViewModel PointAdd(double x, double y, double z)
		{
			var pointVm = Points.FirstOrDefault(p => Math.Abs(p.X - x) < TOLERANCE
													 && Math.Abs(p.Y - y) < TOLERANCE
													 && Math.Abs(p.Z - z) < TOLERANCE);
			if (pointVm == null)
			{
				var id = 0;
				if (Points.Any())
				{
					id = Points.Max(p => p.Id);
				}
				id++;
				pointVm = new PointViewModel()
				{
					Id = id,
					DeltaX = x,
					DeltaY = y,
					DeltaZ = z,
				};
				Points.Add(pointVm);
			}
			return pointVm;
		}

		#region Import and Export

		/// <summary>
		/// Import and Export only raise these events, passing a null sender; handlers get this
		/// instance through the event arguments.
		/// </summary>
		public event EventHandler<FeatureTypeParamEventArgs>? ImportVm;
		public void Import()
		{
			var args = new FeatureTypeParamEventArgs() { FeatureTypeParamViewModel = this };
			ImportVm?.Invoke(null, args);
		}

		public event EventHandler<FeatureTypeParamEventArgs>? ExportVm;
		public void Export()
		{
			var args = new FeatureTypeParamEventArgs() { FeatureTypeParamViewModel = this };
			ExportVm?.Invoke(null, args);
		}
		#endregion

		/// <summary>
		/// Carries the view model that raised the import or export event.
		/// </summary>
		public class FeatureTypeParamEventArgs : EventArgs
		{
			public FeatureTypeParamViewModel FeatureTypeParamViewModel { get; set; }
		}
	}

}
