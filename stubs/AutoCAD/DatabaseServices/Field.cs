// Stands in for AutoCAD's Autodesk.AutoCAD.DatabaseServices.Field: a field code evaluated to text.
// The stand-in evaluates object property fields, %<\AcObjProp Object(%<\_ObjId N>%).Property \f "%lu2%prN">%.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum FieldEvaluationOptions
    {
        Never = 0,
        Automatic = 0x3f
    }

    public enum FieldEvaluationStatus
    {
        NotYetEvaluated = 1,
        Success = 2,
        EvaluatorNotFound = 4,
        SyntaxError = 8,
        InvalidCode = 16,
        InvalidContext = 32,
        OtherError = 64
    }

    public partial class FieldEvaluationStatusResult
    {
        internal FieldEvaluationStatusResult(FieldEvaluationStatus status, string message)
        {
            Status = status;
            ErrorMessage = message;
        }

        public FieldEvaluationStatus Status { get; }

        public string ErrorMessage { get; }
    }

    public partial class Field : DBObject
    {
        private static readonly Regex ObjectProperty = new Regex(
            @"^%<\\AcObjProp Object\(%<\\_ObjId (-?\d+)>%\)\.(\w+)(?:\s*\\f ""([^""]*)"")?>%$");

        private readonly string _code;

        public Field(string value, bool noEvaluate)
        {
            _code = value;
            EvaluationStatus = new FieldEvaluationStatusResult(FieldEvaluationStatus.NotYetEvaluated, string.Empty);
        }

        public FieldEvaluationOptions EvaluationOption { get; set; }

        public FieldEvaluationStatusResult EvaluationStatus { get; private set; }

        public string Value { get; private set; } = string.Empty;

        public void Evaluate()
        {
            var match = ObjectProperty.Match(_code ?? string.Empty);
            if (!match.Success)
            {
                EvaluationStatus = new FieldEvaluationStatusResult(FieldEvaluationStatus.SyntaxError, _code);
                return;
            }

            var target = DBObject.Find(new IntPtr(long.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture)));
            var property = target?.GetType().GetProperty(match.Groups[2].Value);
            if (property == null)
            {
                EvaluationStatus = new FieldEvaluationStatusResult(FieldEvaluationStatus.InvalidContext, match.Groups[2].Value);
                return;
            }

            var value = property.GetValue(target, null);
            // Only the %prN precision flag is read here. Other flags, such as the %lu unit style,
            // are ignored, although AutoCAD applies them to the value. Values that are not doubles
            // are converted with the invariant culture.
            var precision = Regex.Match(match.Groups[3].Value, @"%pr(\d+)");
            Value = value is double number && precision.Success
                ? number.ToString("F" + precision.Groups[1].Value, CultureInfo.InvariantCulture)
                : Convert.ToString(value, CultureInfo.InvariantCulture);
            EvaluationStatus = new FieldEvaluationStatusResult(FieldEvaluationStatus.Success, string.Empty);
        }
    }
}
