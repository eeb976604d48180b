/*
 * Describes a form type within a batch class and holds its index fields, page image paths and
 * validation assembly path. Fields and pages are added through AddIndexField and AddPage.
 */
using System.Collections.Generic;

namespace Galtarix.IKFSLib.FormTypes
{
    public interface IKFSFormType
    {
        string BatchClassName { get; }
        string FormTypeName { get; }
        IList<IKFSIndexField> IndexFields { get; }
        IList<string> ImagePaths { get; }
        string ValidationAssemblyPath { set; get; }
        void AddIndexField(IKFSIndexField indexField);
        void AddPage(string pagePath);
    }
}
