/*
 * Releases the form's designer components on disposal, and loads a DLL from a given path when that
 * file exists, then looks up a type in it. Exceptions are logged through LogErrorMessage and are
 * not rethrown.
 */
using Keystroke.InteropQBFC8;
using DevExpress.XtraBars;
using System;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.CSharp;
using System.IO;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;

namespace QBImportTable
{
    public partial class BuildFields : DevExpress.XtraEditors.XtraForm
    {
        #region Protected Methods 

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Components are only disposed on the explicit dispose path, not from the finalizer,
            // and a null components field is skipped.
            if ((((disposing) && (!(components == null)))))
            {
                    components.Dispose();
            }
            // Base disposal runs in every case, including when components is null.
            base.Dispose(disposing);
        }

        #endregion
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddQBTabToLayout(string LayoutFilePath, string FenmelixCopyDLLLocation)
        {
            try
            {
                var dllfileinfo = new System.IO.FileInfo(FenmelixCopyDLLLocation);
                // A missing DLL ends the method silently, without logging.
                if (dllfileinfo.Exists)
                {
                    // A load failure throws and is caught by the outer handler.
                    Assembly OcxEditActLayoutDll = Assembly.LoadFrom(dllfileinfo.FullName);
                    if (OcxEditActLayoutDll != null)
                    {
                        var tooltype = OcxEditActLayoutDll.GetType("QEditActLayout.utlFunc");
                        string[] args = new string[] { LayoutFilePath };
                        // GetType returns null when the named type is absent, and then nothing
                        // further happens.
                        if (tooltype != null)
                        {
                            try
                            {
                                Type MyType = Type.GetType("Microsoft.CSharp.Sdk.Utilities.Print.LayoutTemplateUtility");
                            }
                            catch (Exception Ex)
                            {
                                LogErrorMessage("Print Layout deserialization error:" + Ex.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                // Failures from file inspection or assembly loading are logged as full exception
                // text.
                LogErrorMessage(e1.ToString());
            }
        }
    }
}
