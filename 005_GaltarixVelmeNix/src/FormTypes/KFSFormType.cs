using System.Collections.Generic;
using Galtarix.IKFSLib.FormTypes;

namespace Galtarix.VelmeNix.FormTypes
{
    /// <summary>
    /// Holds one form type's fields and image paths in insertion order, duplicates included.
    /// ValidationAssemblyPath stays null until it is assigned.
    /// </summary>
    public class KFSFormType : KFSObject, IKFSFormType
    {
        public KFSFormType(string batchClassName, string formTypeName)
        {
            BatchClassName = batchClassName;
            FormTypeName = formTypeName;
            // Both lists are exposed directly, so they can also be changed without going through
            // AddIndexField or AddPage.
            IndexFields = new List<IKFSIndexField>();
            ImagePaths = new List<string>();
        }

        /// <summary>
        /// The name of the batch class.
        /// </summary>
        public string BatchClassName { get; private set; }

        /// <summary>
        /// The name of the form type.
        /// </summary>
        public string FormTypeName { get; private set; }

        /// <summary>
        /// The full list of index fields for this form type.
        /// </summary>
        public IList<IKFSIndexField> IndexFields { get; private set; }

        /// <summary>
        /// The list of image paths for this form type.
        /// </summary>
        public IList<string> ImagePaths { get; private set; }

        /// <remarks>
        /// The full path for to an assembly that will handle validation
        /// of form types.
        /// </remarks>
        public string ValidationAssemblyPath { get; set; }

        /// <summary>
        /// Adds a page to the form type.
        /// </summary>
        /// <param name="pagePath">The image to add.</param>
        public void AddPage(string pagePath)
        {
            ImagePaths.Add(pagePath);
        }

        /// <summary>
        /// Adds an index field to the form type.
        /// </summary>
        /// <param name="indexField">The index field to add.</param>
        public void AddIndexField(IKFSIndexField indexField)
        {
            // The same field object may be added to several form types, because FormatFormTypes
            // shares each batch field instance.
            IndexFields.Add(indexField);
        }
    }
}
