/*
 * Drags a block reference with the cursor during insertion and keeps its attributes placed as they
 * are in the block definition. Sampler reads the cursor point, and Update moves the block and its
 * attributes there.
 */
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System.Collections.Generic;

namespace GarsaTix;

public class InsertBlockJig(BlockReference br, Dictionary<string, TextInfo> attInfos) : EntityJig(br)
{
    private readonly BlockReference _br = br;
    private Point3d _pt;
    /// <summary>
    /// Maps upper-case attribute tags to their text placement in block-definition coordinates.
    /// </summary>
    private readonly Dictionary<string, TextInfo> _attInfos = attInfos;

    protected override SamplerStatus Sampler(JigPrompts prompts)
    {
        var jo = new JigPromptPointOptions("\nSpecify insertion point: ")
        {
            UserInputControls = UserInputControls.Accept3dCoordinates
        };

        var res = prompts.AcquirePoint(jo);
        // Returning NoChange for an unchanged point spares a redraw.
        if (res.Value.IsEqualTo(_pt))
        {
            return SamplerStatus.NoChange;
        }
        _pt = res.Value;
        return SamplerStatus.OK;
    }

    protected override bool Update()
    {
        _br.Position = _pt;
        if (_br.AttributeCollection.Count > 0)
        {
            // Needs a transaction already open around the drag to reach the attribute references.
            Transaction tr = _br.Database.TransactionManager.TopTransaction;
            foreach (ObjectId id in _br.AttributeCollection)
            {
                AttributeReference ar = (AttributeReference)tr.GetObject(id, OpenMode.ForRead);

                var tag = ar.Tag.ToUpper();
                if (_attInfos.ContainsKey(tag))
                {
                    TextInfo info = _attInfos[tag];
                    // Definition-space positions pass through the block transform, so attributes
                    // follow the block's position, scale and rotation. Aligned text also needs its
                    // alignment point moved and adjusted.
                    ar.Position = info.Position.TransformBy(_br.BlockTransform);
                    if (info.IsAligned)
                    {
                        ar.AlignmentPoint = info.Alignment.TransformBy(_br.BlockTransform);
                        ar.AdjustAlignment(_br.Database);
                    }

                    if (ar.IsMTextAttribute)
                    {
                        ar.UpdateMTextAttribute();
                    }
                }
            }
        }

        return true;
    }
}
