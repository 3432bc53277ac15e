// Stands in for AutoCAD's Autodesk.AutoCAD.DatabaseServices.HostApplicationServices (the working drawing, finding
// support files), for reading a drawing file into a side database and inserting it as a block, for
// Autodesk.AutoCAD.Runtime.Exception and for Autodesk.AutoCAD.Internal.Utils.EntLast.
using System;
using System.IO;
using System.Linq;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum FindFileHint
    {
        Default = 0,
        FontFile = 1,
        CompiledShapeFile = 2,
        TrueTypeFontFile = 3,
        EmbeddedImageFile = 4,
        XRefDrawing = 5,
        PatternFile = 6
    }

    public enum FileOpenMode
    {
        OpenForReadAndReadShare = 1,
        OpenForReadAndWriteNoShare = 2,
        OpenForReadAndAllShare = 3,
        OpenTryForReadShare = 4
    }

    public partial class HostApplicationServices
    {
        private static Database _workingDatabase;

        public static HostApplicationServices Current { get; } = new HostApplicationServices();

        public static Database WorkingDatabase
        {
            get => _workingDatabase ?? ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument?.Database;
            set => _workingDatabase = value;
        }

        /// <summary>Looks in the current folder and the program's folder, as AutoCAD looks in its support paths.</summary>
        public string FindFile(string fileName, Database database, FindFileHint hint)
        {
            var found = new[] { Environment.CurrentDirectory, AppDomain.CurrentDomain.BaseDirectory }
                .Select(dir => Path.Combine(dir, fileName))
                .FirstOrDefault(File.Exists);
            if (found == null)
            {
                throw new Runtime.Exception("eFileNotFound: " + fileName);
            }

            return found;
        }
    }

    public partial class Database
    {
        /// <summary>The stand-in holds drawings in memory only and cannot read a .dwg file.</summary>
        public void ReadDwgFile(string fileName, FileOpenMode mode, bool allowCPConversion, string password)
        {
            throw new Runtime.Exception("eNotImplementedYet: " + fileName + " kan ikke leses uten AutoCAD");
        }

        /// <summary>Copies the other drawing's model space into a new block definition of this drawing.</summary>
        public ObjectId Insert(string blockName, Database dataBase, bool preserveSourceDatabase)
        {
            var blockTable = (BlockTable)BlockTableId.Target;
            var definition = new BlockTableRecord { Name = blockName };
            blockTable.Add(definition);
            var sourceSpace = (BlockTableRecord)((BlockTable)dataBase.BlockTableId.Target)[BlockTableRecord.ModelSpace].Target;
            foreach (ObjectId id in sourceSpace)
            {
                if (id.Target is Entity entity && !(entity is BlockReference))
                {
                    definition.AppendEntity((Entity)entity.CopyForInsert());
                }
            }

            return definition.ObjectId;
        }
    }

    public abstract partial class DBObject
    {
        internal DBObject CopyForInsert() => (DBObject)MemberwiseClone();
    }
}

namespace Autodesk.AutoCAD.Runtime
{
    public partial class Exception : System.Exception
    {
        public Exception(string message) : base(message)
        {
        }
    }
}

namespace Autodesk.AutoCAD.Internal
{
    using Autodesk.AutoCAD.DatabaseServices;

    public static partial class Utils
    {
        /// <summary>The last entity added to the current space of the active drawing (as the ENTLAST function).</summary>
        public static ObjectId EntLast()
        {
            var db = ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            var space = (BlockTableRecord)db.CurrentSpaceId.Target;
            var last = ObjectId.Null;
            foreach (ObjectId id in space)
            {
                last = id;
            }

            return last;
        }
    }
}
