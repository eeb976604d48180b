/*
 * Describes a form type's index field: its name, label, default and current value, whether it is
 * required or hidden, its field type, and whether it sits at batch, document or folder level.
 */
namespace Galtarix.IKFSLib.FormTypes
{
    public enum KFSIndexFieldLocation
    {
        Batch,
        Document,
        Folder
    }

    public interface IKFSIndexField
    {
        string Name { get; }
        string DisplayLabel { get; }
        string DefaultValue { get; }
        string Value { get; }
        bool Required { get; }
        bool Hidden { get; }
        IKFSFieldType FieldType { get; }
        KFSIndexFieldLocation FieldLocation { get; }
    }
}
