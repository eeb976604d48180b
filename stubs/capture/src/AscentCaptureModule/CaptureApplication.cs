// Stand-in for the capture system's batch API in Galtarix.AscentCaptureModule: ImportLogin (the
// creatable login object), Application (create, close and delete batches), the batch class and
// batch field collections, and the KfxApiErr codes. Batch classes and users come from the install
// that AscentInfo.ServerPath points at (BatchDB/Catalog/BatchCat.xml and PubTypes/<id X8>.pub),
// read with the published-metadata classes of Galtarix.Share. Batches are kept in memory
// (BatchStore) and their page files under <AscentInfo.LocalPath>/Batches/<ExternalID>.
// Errors are COMExceptions whose low 16 bits are a KfxApiErr value.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Galtarix.ASBU.Configuration;
using Galtarix.Share.AscentCaptureData;
using Galtarix.Share.Tools;

namespace Galtarix.AscentCaptureModule
{
    /// <summary>Error codes of the stand-in, the low word of the COMException's ErrorCode.</summary>
    public enum KfxApiErr
    {
        cICIErrInvalidLogin = 0x0810,
        cICIErrBCNotFound = 0x0820,
        cICIErrNoActiveBatch = 0x0830,
        CicierrBtReqBFld = 0x0840,
        cICIErrFileNotFound = 0x0860,
        cICIErrImgExtNotRegistered = 0x0870
    }

    internal static class CaptureError
    {
        internal static COMException Create(KfxApiErr code, string message)
        {
            return new COMException(message, unchecked((int)0x800A0000) | (int)code);
        }

        internal static NotSupportedException Unsupported()
        {
            return new NotSupportedException("Not offered by the capture stand-in.");
        }
    }

    /// <summary>Reads the install under AscentInfo.ServerPath.</summary>
    internal static class CaptureInstall
    {
        internal static AscentCaptureAdministrativeCatalog ReadCatalog()
        {
            return Read<AscentCaptureAdministrativeCatalog>(Path.Combine(AscentInfo.ServerPath, "BatchDB", "Catalog", "BatchCat.xml"));
        }

        internal static BatchClassSetup ReadBatchClass(int id)
        {
            string name = id.ToString("X8");
            return Read<BatchClassSetup>(Path.Combine(AscentInfo.ServerPath, "PubTypes", name + ".pub", name + ".xml"));
        }

        private static T Read<T>(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }
    }

    /// <summary>
    /// Logs an internal user of the catalog in: the user ID (ignoring case) and the password must
    /// match a User with Linked other than "1" whose Pwd is the password in the catalog's encrypted form.
    /// </summary>
    public class ImportLogin
    {
        private Application application;

        public bool SharedUserProfileModel { get; set; }

        public bool EnableSecurityBoost { get; set; }

        public Application Login(string user, string password)
        {
            Encryption encryption = new Encryption { Password = "atlantis" };
            foreach (User catalogUser in CaptureInstall.ReadCatalog().Users ?? new User[0])
            {
                if (catalogUser.Linked != "1" && string.Equals(catalogUser.UserID, user, StringComparison.OrdinalIgnoreCase)
                    && catalogUser.Pwd == encryption.EncryptExt(password ?? ""))
                {
                    application = new Application(catalogUser.UserID);
                    return application;
                }
            }
            throw CaptureError.Create(KfxApiErr.cICIErrInvalidLogin, "Invalid user ID or password: " + user);
        }

        /// <summary>Ends the session: the Application stops working; an open batch stays as it is.</summary>
        public void Logout()
        {
            if (application != null)
            {
                application.End();
                application = null;
            }
        }
    }

    public class Application
    {
        private readonly string user;
        private bool loggedIn = true;
        private CaptureBatch activeBatch;

        internal Application(string user)
        {
            this.user = user;
        }

        /// <summary>The published, undeleted batch classes of the catalog, read on each call.</summary>
        public BatchClasses BatchClasses
        {
            get
            {
                CheckLogin();
                List<BatchClass> classes = new List<BatchClass>();
                foreach (BatchClassID id in CaptureInstall.ReadCatalog().BatchClassIDs ?? new BatchClassID[0])
                {
                    if (id.Deleted != "1" && !string.IsNullOrEmpty(id.LastPublished))
                    {
                        int classID = int.Parse(id.BatchDefID);
                        classes.Add(new BatchClass(classID, id.Name, CaptureInstall.ReadBatchClass(classID)));
                    }
                }
                return new BatchClasses(classes);
            }
        }

        public Batch ActiveBatch
        {
            get { return activeBatch; }
        }

        /// <summary>Opens a new batch of the class; it becomes the active batch.</summary>
        public Batch CreateBatch(ref BatchClass batchClass, string name)
        {
            CheckLogin();
            if (batchClass == null)
            {
                throw CaptureError.Create(KfxApiErr.cICIErrBCNotFound, "Batch class not found.");
            }
            activeBatch = BatchStore.Create(batchClass, name, user);
            return activeBatch;
        }

        /// <summary>Closes the active batch; every required batch field must have a value.</summary>
        public void CloseBatch()
        {
            CaptureBatch batch = ActiveOrThrow();
            List<string> missing = new List<string>();
            for (int i = 1; i <= batch.BatchFields.Count; i++)
            {
                BatchField field = batch.BatchFields[i];
                if (field.Required && string.IsNullOrEmpty(field.Value))
                {
                    missing.Add(field.Name);
                }
            }
            if (missing.Count > 0)
            {
                throw CaptureError.Create(KfxApiErr.CicierrBtReqBFld, "Required batch fields have no value: " + string.Join(", ", missing));
            }
            batch.Close();
            activeBatch = null;
        }

        /// <summary>Deletes the active batch and its page files.</summary>
        public void DeleteBatch()
        {
            BatchStore.Delete(ActiveOrThrow());
            activeBatch = null;
        }

        internal void End()
        {
            activeBatch = null;
            loggedIn = false;
        }

        private CaptureBatch ActiveOrThrow()
        {
            CheckLogin();
            if (activeBatch == null)
            {
                throw CaptureError.Create(KfxApiErr.cICIErrNoActiveBatch, "There is no active batch.");
            }
            return activeBatch;
        }

        private void CheckLogin()
        {
            if (!loggedIn)
            {
                throw CaptureError.Create(KfxApiErr.cICIErrInvalidLogin, "The session has logged out.");
            }
        }
    }

    /// <summary>A 1-based collection, like the COM collections.</summary>
    public class CaptureCollection<T>
    {
        private readonly IList<T> items;

        internal CaptureCollection(IList<T> items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public T this[int index]
        {
            get { return items[index - 1]; }
        }
    }

    public class BatchClasses : CaptureCollection<BatchClass>
    {
        internal BatchClasses(IList<BatchClass> classes) : base(classes)
        {
        }
    }

    public class BatchClass
    {
        internal BatchClass(int id, string name, BatchClassSetup setup)
        {
            ID = id;
            Name = name;
            Setup = setup;
        }

        internal int ID { get; private set; }

        public string Name { get; private set; }

        internal BatchClassSetup Setup { get; private set; }
    }

    public class BatchFields : CaptureCollection<BatchField>
    {
        internal BatchFields(IList<BatchField> fields) : base(fields)
        {
        }
    }

    public class BatchField
    {
        internal BatchField(string name, bool required, string value)
        {
            Name = name;
            Required = required;
            Value = value;
        }

        public string Name { get; private set; }

        public bool Required { get; private set; }

        public string Value { get; set; }
    }

    /// <summary>The form types of the batch's class, by name; an unknown name gives null.</summary>
    public class FormTypes
    {
        private readonly Dictionary<string, FormType> formTypes;

        internal FormTypes(Dictionary<string, FormType> formTypes)
        {
            this.formTypes = formTypes;
        }

        public FormType this[string name]
        {
            get
            {
                FormType formType;
                formTypes.TryGetValue(name, out formType);
                return formType;
            }
        }
    }

    public class FormType
    {
        internal FormType(string name, DocumentClass documentClass)
        {
            Name = name;
            DocumentClass = documentClass;
        }

        public string Name { get; private set; }

        internal DocumentClass DocumentClass { get; private set; }
    }

    public class Documents : CaptureCollection<Document>
    {
        internal Documents(IList<Document> documents) : base(documents)
        {
        }
    }

    public class Pages : CaptureCollection<Page>
    {
        internal Pages(IList<Page> pages) : base(pages)
        {
        }
    }

    /// <summary>A page: its image file, copied into the batch folder.</summary>
    public class Page
    {
        internal Page(string imageFile)
        {
            ImageFile = imageFile;
        }

        public string ImageFile { get; private set; }
    }
}
