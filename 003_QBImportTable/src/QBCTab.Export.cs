/*
 * Saves the grid's column layout and sort state to text files and handles the edit action for the
 * selected policy. ExportGridToFile writes to ConfigFile and ExportSortToFile writes to
 * ConfigSortFile, and each swallows any exception it hits. editButton_Click reads a field of the
 * current Policy, which it finds by display name through CustomEntityFieldName. It uses that field
 * to decide whether to open the modal form from ShowPolicyForm, then reloads the grid. Switch
 * supplies the trace switch used when the edit path fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using Act.Framework.CustomEntities;
using Act.Shared.Diagnostics;
using Act.UI;

using Infragistics.Win;

namespace QBImportTable
{
    public sealed partial class QBCTab: UserControl
    {
        public static TraceSwitch Switch
        {
            // The switch is built on the first read and cached in traceSwitch, so later reads
            // return the same instance.
            [MethodImpl( MethodImplOptions.NoInlining )] get
            {
                if ( traceSwitch == null )
                {
                    traceSwitch = new TraceSwitch( typeof( QBTab ) );
                }
                return traceSwitch;
            }
        }

        [MethodImpl( MethodImplOptions.NoInlining )] private void ExportGridToFile()
        {
            // When Interlocked is true the method returns before opening ConfigFile, so the file
            // keeps its previous contents.
            if ( Interlocked )
            {
                return;
            }
            try
            {
                // Each column adds up to four lines. The name line comes first, then width,
                // visible index and visibility.
                StreamWriter db = new StreamWriter( ConfigFile );
                for ( int no = 0; no < this.gridView.Columns.Count; no++ )
                {
                    string clmn = this.gridView.Columns[ no ].FieldName;
                    // The branches are tested in order and the first key found within the field
                    // name wins. A name containing two keys gets the label of the earlier branch.
                    // A column matching no key gets no name line, but its three layout lines are
                    // still written.
                    if ( clmn.Contains( ( string )FormatIntegerValue( 1160 ) ) )
                        db.WriteLine( FormatIntegerValue( 1160 ) );
                    else if ( clmn.Contains( ( string )FormatIntegerValue( 46242 ) ) )
                        db.WriteLine( FormatIntegerValue( 14874 ) );
                    else if ( clmn.Contains( ( string )FormatIntegerValue( 15978 ) ) )
                        db.WriteLine( FormatIntegerValue( 15978 ) );
                    else if ( clmn.Contains( ( string )FormatIntegerValue( 1838 ) ) )
                        db.WriteLine( FormatIntegerValue( 1838 ) );
                    else if ( clmn.Contains( ( string )FormatIntegerValue( 2018 ) ) )
                        db.WriteLine( FormatIntegerValue( 2018 ) );
                    else if ( clmn.Contains( ( string )FormatIntegerValue( 47092 ) ) )
                        db.WriteLine( FormatIntegerValue( 14648 ) );
                    else if ( clmn.Contains( ( string )FormatIntegerValue( 47112 ) ) )
                        db.WriteLine( FormatIntegerValue( 14754 ) );
                    else if ( clmn.Contains( ( string )FormatIntegerValue( 16346 ) ) )
                        db.WriteLine( FormatIntegerValue( 16346 ) );
                    else if ( clmn.Contains( ( string )FormatIntegerValue( 16150 ) ) )
                        db.WriteLine( FormatIntegerValue( 16150 ) );
                    else if ( clmn.Contains( ( string )FormatIntegerValue( 16202 ) ) )
                        db.WriteLine( FormatIntegerValue( 16202 ) );
                    else if ( clmn.Contains( ( string )FormatIntegerValue( 14444 ) ) )
                        db.WriteLine( FormatIntegerValue( 14444 ) );
                    else if ( clmn.Contains( ( string )FormatIntegerValue( 47148 ) ) )
                        db.WriteLine( FormatIntegerValue( 16268 ) );
                    else if ( clmn.Contains( ( string )FormatIntegerValue( 14516 ) ) )
                        db.WriteLine( FormatIntegerValue( 14516 ) );
                    else if ( clmn.Contains( ( string )FormatIntegerValue( 47166 ) ) )
                        db.WriteLine( FormatIntegerValue( 1192 ) );
                    else if ( clmn.Contains( ( string )FormatIntegerValue( 16680 ) ) )
                        db.WriteLine( FormatIntegerValue( 16680 ) );
                    else if ( clmn.Contains( ( string )FormatIntegerValue( 47194 ) ) )
                        db.WriteLine( FormatIntegerValue( 16456 ) );
                    else if ( clmn.Contains( ( string )FormatIntegerValue( 47216 ) ) )
                        db.WriteLine( FormatIntegerValue( 17894 ) );

                    db.WriteLine( this.gridView.Columns[ no ].Width.ToString( ) );
                    db.WriteLine( this.gridView.Columns[ no ].VisibleIndex.ToString( ) );
                    // Visible is written with bool.ToString, which gives "True" or "False".
                    db.WriteLine( this.gridView.Columns[ no ].Visible.ToString( ) );
                }
                db.Close( );
            }
            catch ( System.Exception )
            {
            }
        }


        [MethodImpl( MethodImplOptions.NoInlining )] private void ExportSortToFile()
        {
            StreamWriter sFFT = default(StreamWriter);
            try
            {
                // With no sorted columns, ConfigSortFile is never opened, so any earlier sort file
                // stays as it was.
                if ( this.gridView.SortedColumns.Count > 0 )
                {
                    sFFT = new StreamWriter( ConfigSortFile );
                    // Only the first sorted column is kept. With a multi-column sort, for example
                    // two columns, the second is not written.
                    sFFT.WriteLine( this.gridView.SortedColumns[ 0 ].FieldName );
                    // SortOrder is written as its enum name rather than its number.
                    sFFT.WriteLine( this.gridView.SortedColumns[ 0 ].SortOrder.ToString( ) );
                    sFFT.Close( );
                }
            }
            catch ( System.Exception )
            {
            }
        }

        [MethodImpl( MethodImplOptions.NoInlining )] public void editButton_Click( object sender, EventArgs e )
        {
            try
            {
                try
                {
                    Policy policy = this.bindingSource1.Current as Policy;
                    // The field's internal name comes from CustomEntityFieldName, which matches on
                    // display name. When the field's text equals the compared value, the method
                    // returns at once. That exit also skips LoadGridData.
                    bool skipForm = ( string )FormatIntegerValue( 14232 ) == policy.Fields[ CustomEntityFieldName( ( string )FormatIntegerValue( 1160 ) ), true ].ToString( );
                    if ( skipForm )
                    {
                        return;
                    }
                }
                catch
                {
                }
                this.ShowPolicyForm( );
            }
            catch ( Exception ex )
            {
                // A failure while showing the form is only traced, at error level. Control then
                // still reaches the grid reload.
                if ( Switch.TraceError )
                {
                    WriteTraceLine( FormatIntegerValue( 47028 ) + ex.ToString( ), GetTraceCategory( Switch ), System.Diagnostics.TraceLevel.Error );
                }

            }
            // The grid is reloaded after the form closes or fails, so edits made in the form show
            // up.
            this.LoadGridData( );
        }
        [MethodImpl( MethodImplOptions.NoInlining )] public string CustomEntityFieldName( string DisplayName )
        {
            CustomEntityFieldDescriptor[] arrFieldDescriptors;

            try
            {
                CustomEntityDescriptor entityDescriptor = this.descriptor;
                arrFieldDescriptors = ( CustomEntityFieldDescriptor[] )this.manager.GetCustomEntityFieldDescriptors( );
                // The scan is linear and returns the Name of the first descriptor whose
                // DisplayName matches exactly, case included.
                for ( int i = 0; i < arrFieldDescriptors.Length; i++ )
                {
                    bool found = arrFieldDescriptors[ i ].DisplayName == DisplayName;
                    if ( found )
                    {
                        return ( arrFieldDescriptors[ i ].Name );
                    }
                }
            }
            catch
            {
                // A failure while fetching or casting the descriptors gives null, the same result
                // as no match.
                return null;
            }
            return null;
        }
        [MethodImpl( MethodImplOptions.NoInlining )] public DialogResult ShowPolicyForm()
        {
            // The form receives the current binding item cast to Policy, which is null when that
            // item is not a Policy. ShowDialog blocks until the form closes and returns its
            // DialogResult.
            InvoiceDetailPretty invoiceForm = new InvoiceDetailPretty( this.actApplication, this.descriptor, this.bindingSource1.Current as Policy );
            return invoiceForm.ShowDialog( );
        }

    }


}
