using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace GarsaTix;

/// <summary>
/// Drar en blokkreferanse: først innsettingspunkt, deretter rotasjon
/// </summary>
public class BlockMovingRotating(BlockReference br) : EntityJig(br)
{
    private readonly BlockReference _br = br;
    private Point3d _position = br.Position;
    private double _rotation = br.Rotation;
    /// <summary>
    /// False during the point drag. Jig sets it between the two Drag calls so that Sampler switches
    /// to the angle prompt.
    /// </summary>
    private bool _rotating;

    protected override SamplerStatus Sampler(JigPrompts prompts)
    {
        if (!_rotating)
        {
            var res = prompts.AcquirePoint(new JigPromptPointOptions("\nAngi innsettingspunkt: ")
            {
                UserInputControls = UserInputControls.Accept3dCoordinates
            });
            if (res.Status != PromptStatus.OK) return SamplerStatus.Cancel;
            // NoChange skips a redraw while the cursor has not moved.
            if (res.Value.IsEqualTo(_position)) return SamplerStatus.NoChange;
            _position = res.Value;
            return SamplerStatus.OK;
        }

        var angle = prompts.AcquireAngle(new JigPromptAngleOptions("\nAngi rotasjon <0>: ")
        {
            BasePoint = _position,
            UseBasePoint = true,
            UserInputControls = UserInputControls.NullResponseAccepted
        });
        // Enter keeps the current rotation, which starts as the block's own rotation, not
        // necessarily 0.
        if (angle.Status == PromptStatus.None) return SamplerStatus.NoChange;
        if (angle.Status != PromptStatus.OK) return SamplerStatus.Cancel;
        if (angle.Value == _rotation) return SamplerStatus.NoChange;
        _rotation = angle.Value;
        return SamplerStatus.OK;
    }

    protected override bool Update()
    {
        _br.Position = _position;
        _br.Rotation = _rotation;
        return true;
    }

    /// <summary>
    /// On false, the outputs are origin and 0. Accepting the rotation with Enter still counts as
    /// success.
    /// </summary>
    public static bool Jig(BlockReference br, out Point3d insertionPoint, out double rotation)
    {
        var ed = Application.DocumentManager.MdiActiveDocument.Editor;
        var jig = new BlockMovingRotating(br);
        insertionPoint = Point3d.Origin;
        rotation = 0;

        if (ed.Drag(jig).Status != PromptStatus.OK) return false;
        jig._rotating = true;
        var res = ed.Drag(jig);
        if (res.Status != PromptStatus.OK && res.Status != PromptStatus.None) return false;

        insertionPoint = jig._position;
        rotation = jig._rotation;
        return true;
    }
}
