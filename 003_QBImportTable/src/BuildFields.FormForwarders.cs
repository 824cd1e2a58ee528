/*
 * Wraps single calls into the Act framework, WinForms and DevExpress controls, file dialogs, the
 * registry and reflection as static methods that take and return plain object values. Each method
 * casts its object arguments to the concrete type it needs, then reads, sets or calls one member
 * and hands any result back untyped, so callers can hold frameworks, managers, field descriptors,
 * dialogs and controls as object. No state is kept between calls. The caller decides the order,
 * such as logging on before logging off, locking the database before unlocking it, and suspending
 * layout before resuming it.
 */
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Framework.Entities;
using Act.Framework.MutableEntities;
using Act.UI;
using DevExpress.XtraEditors;
using Microsoft.Win32;
using QBImportTable.Classes;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace QBImportTable
{
	public partial class BuildFields : XtraForm
	{
		
		/// <summary>
		/// A wrong argument type throws InvalidCastException at the cast. A null argument passes
		/// the cast and then throws NullReferenceException on the member access; the same holds for
		/// every forwarder here.
		/// </summary>
		internal static object GetFramework(object application)
		{
			return ((ActApplication)application).ActFramework;
		}

		internal static object GetCurrentHost(object framework)
		{
			return ((ActFramework)framework).CurrentHost;
		}

		internal static object GetCurrentDatabase(object framework)
		{
			return ((ActFramework)framework).CurrentDatabase;
		}

		/// <summary>
		/// Each of the four object arguments must be a string or null, otherwise the string cast
		/// throws before LogOn runs.
		/// </summary>
		internal static void LogOnFramework(object framework, object userName, object password, object host, object database)
		{
			((ActFramework)framework).LogOn((string)userName, (string)password, (string)host, (string)database);
		}

		internal static object LookupEntity(int id)
		{
			return IdLookup.Resolver.Resolve(id);
		}

		/// <summary>
		/// The single-argument MessageBox.Show overload shows only an OK button.
		/// </summary>
		internal static DialogResult ShowMessage(object text)
		{
			return MessageBox.Show((string)text);
		}

		/// <summary>
		/// This is the counterpart to LogOnFramework, for the same framework object.
		/// </summary>
		internal static void LogOffFramework(object framework)
		{
			((ActFramework)framework).LogOff();
		}

		/// <summary>
		/// CheckBox.Checked is true for both the Checked and Indeterminate states, so a box set to
		/// CheckState.Indeterminate through SetCheckBoxState also reads as true here.
		/// </summary>
		internal static bool IsCheckBoxChecked(object checkBox)
		{
			return ((CheckBox)checkBox).Checked;
		}

		internal static object GetDatabase(object framework)
		{
			return ((ActFramework)framework).Database;
		}

		internal static void ReleaseDatabaseLock(object databaseManager)
		{
			((DatabaseManager)databaseManager).UnlockDatabase();
		}

		internal static void SetControlText(object control, object text)
		{
			((Control)control).Text = (string)text;
		}

		internal static void SetFieldAllowEmpty(object field, bool value)
		{
			((FieldDescriptor)field).AllowBlank = value;
		}

		internal static void SetFieldIsTracked(object field, bool value)
		{
			((FieldDescriptor)field).IsTracked = value;
		}

		internal static object GetFieldAttributes(object field)
		{
			return ((FieldDescriptor)field).Attributes;
		}

		/// <summary>
		/// The attributes argument must be the collection read from a descriptor through
		/// GetFieldAttributes. Assigning through the indexer sets the entry for that FieldProperty
		/// key on that collection.
		/// </summary>
		internal static void SetFieldAttribute(object attributes, FieldProperty property, object attribute)
		{
			((FieldDescriptor.FieldDescriptorAttributeCollection)attributes)[property] = (FieldDescriptorAttribute)attribute;
		}

		internal static object GetFields(object framework)
		{
			return ((ActFramework)framework).Fields;
		}

		internal static void SaveFieldDescriptor(object fieldManager, object field)
		{
			((FieldDescriptorManager)fieldManager).Save((FieldDescriptor)field);
		}

		internal static void SetFieldIsPrimary(object field, bool value)
		{
			((FieldDescriptor)field).IsPrimary = value;
		}

		internal static object GetOpportunities(object framework)
		{
			return ((ActFramework)framework).Opportunities;
		}

		internal static object GetMutableEntityFields(object manager)
		{
			return ((MutableEntityManager)manager).GetMutableEntityFieldDescriptors();
		}

		internal static object GetMemberDisplayName(object member)
		{
			return ((MemberDescriptor)member).DisplayName;
		}

		/// <summary>
		/// The string == operator compares values ordinally and case-sensitively, so "Name" and
		/// "name" give false, while two nulls give true. To compare without regard to case, pass
		/// both sides through ToLowerText first.
		/// </summary>
		internal static bool AreStringsEqual(object left, object right)
		{
			return (string)left == (string)right;
		}

		internal static object GetMemberName(object member)
		{
			return ((MemberDescriptor)member).Name;
		}

		internal static object GetProducts(object framework)
		{
			return ((ActFramework)framework).Products;
		}

		internal static object GetEntityFieldDescriptors(object manager)
		{
			return ((EntityManager)manager).GetFieldDescriptors();
		}

		/// <summary>
		/// Application.DoEvents processes the queued window messages so the form can repaint during
		/// long work. Event handlers, including ones added by AddControlClickHandler, may run
		/// re-entrantly inside this call.
		/// </summary>
		internal static void ProcessPendingMessages()
		{
			Application.DoEvents();
		}

		/// <summary>
		/// This is paired with ReleaseDatabaseLock on the same DatabaseManager object.
		/// </summary>
		internal static void LockDatabaseWithReason(object databaseManager, DatabaseLockReason reason)
		{
			((DatabaseManager)databaseManager).LockDatabase(reason);
		}

		internal static object FindContactFieldByName(object name)
		{
			return PrivaNia.FieldFinder.FindContactField((string)name);
		}

		internal static object FindCompanyFieldByName(object name)
		{
			return PrivaNia.FieldFinder.CompFed((string)name);
		}

		internal static object GetCustomEntities(object framework)
		{
			return ((ActFramework)framework).CustomEntities;
		}

		internal static object GetCustomSubEntitiesByType(object manager, RecordType recordType)
		{
			return ((CustomEntityManager)manager).GetCustomSubEntities(recordType);
		}

		internal static object GetCustomDescriptorDisplayName(object descriptor)
		{
			return ((CustomEntityDescriptor)descriptor).DisplayName;
		}

		internal static object GetCustomDescriptorName(object descriptor)
		{
			return ((CustomEntityDescriptor)descriptor).Name;
		}

		/// <summary>
		/// ToLower uses the current culture, so results can differ between machine locales. A null
		/// text throws NullReferenceException.
		/// </summary>
		internal static object ToLowerText(object text)
		{
			return ((string)text).ToLower();
		}

		/// <summary>
		/// The arguments are passed on positionally: name, display name, parent, the bool flag,
		/// then the description.
		/// </summary>
		internal static object CreateSubEntity(object manager, object name, object displayName, ParentEntity parent, bool value, object description)
		{
			return ((CustomEntityManager)manager).CreateCustomEntity((string)name, (string)displayName, parent, value, (string)description);
		}

		internal static object GetLogger()
		{
			return Logger.GetInstance;
		}

		internal static object GetExceptionMessage(object exception)
		{
			return ((Exception)exception).Message;
		}

		/// <summary>
		/// C# string concatenation treats null as empty, so ("Error: ", null) gives "Error: " and
		/// two nulls give "".
		/// </summary>
		internal static object ConcatStrings(object first, object second)
		{
			return (string)first + (string)second;
		}

		internal static void WriteLog(object logger, object message, LogLevel level)
		{
			((Logger)logger).Log((string)message, level);
		}

		internal static object GetContacts(object framework)
		{
			return ((ActFramework)framework).Contacts;
		}

		internal static object GetContactFieldDescriptors(object manager)
		{
			return ((ContactManager)manager).GetContactFieldDescriptors();
		}

		internal static object GetCompanies(object framework)
		{
			return ((ActFramework)framework).Companies;
		}

		internal static object GetCompanyFieldDescriptors(object manager)
		{
			return ((CompanyManager)manager).GetCompanyFieldDescriptors();
		}

		internal static object GetCustomEntityFields(object manager)
		{
			// This cast needs the generic CustomSubEntityManager<CustomSubEntity>, unlike the
			// non-generic manager used by GetCustomSubEntitiesByType and CreateSubEntity.
			return ((CustomSubEntityManager<CustomSubEntity>)manager).GetCustomEntityFieldDescriptors();
		}

		internal static void SetDialogDefaultExt(object dialog, object extension)
		{
			((FileDialog)dialog).DefaultExt = (string)extension;
		}

		internal static void SetDialogFilter(object dialog, object filter)
		{
			((FileDialog)dialog).Filter = (string)filter;
		}

		internal static DialogResult ShowFileDialog(object dialog)
		{
			return ((CommonDialog)dialog).ShowDialog();
		}

		/// <summary>
		/// FileNames holds every selected path, which matters when the dialog allows multiple
		/// selection. GetSelectedFileName returns only the first selected path.
		/// </summary>
		internal static object GetSelectedFileNames(object dialog)
		{
			return ((FileDialog)dialog).FileNames;
		}

		internal static object GetSelectedFileName(object dialog)
		{
			return ((FileDialog)dialog).FileName;
		}

		/// <summary>
		/// RegistryKey.OpenSubKey returns null when the subkey does not exist and opens it
		/// read-only. A null result passed back into GetRegistryValue or OpenRegistrySubKey then
		/// throws NullReferenceException.
		/// </summary>
		internal static object OpenRegistrySubKey(object key, object name)
		{
			return ((RegistryKey)key).OpenSubKey((string)name);
		}

		/// <summary>
		/// GetValue returns null when the named value is absent. Otherwise it returns the stored
		/// object, which callers must cast themselves.
		/// </summary>
		internal static object GetRegistryValue(object key, object name)
		{
			return ((RegistryKey)key).GetValue((string)name);
		}

		/// <summary>
		/// FileSystemInfo.Exists reflects the state cached when the info object was created or last
		/// refreshed, not a fresh check at this call.
		/// </summary>
		internal static bool FileSystemInfoExists(object info)
		{
			return ((FileSystemInfo)info).Exists;
		}

		internal static object GetFullPath(object info)
		{
			return ((FileSystemInfo)info).FullName;
		}

		/// <summary>
		/// Assembly.LoadFrom loads from a file path, so a missing or invalid file throws here
		/// rather than returning null.
		/// </summary>
		internal static object LoadAssemblyFrom(object path)
		{
			return Assembly.LoadFrom((string)path);
		}

		/// <summary>
		/// This uses Assembly's inequality operator and returns true when the two references denote
		/// different assemblies.
		/// </summary>
		internal static bool AreAssembliesDifferent(object left, object right)
		{
			return (Assembly)left != (Assembly)right;
		}

		/// <summary>
		/// Assembly.CreateInstance looks up the type name case-sensitively and calls its
		/// parameterless constructor. It returns null when no such type exists in the assembly.
		/// </summary>
		internal static object CreateInstanceByName(object assembly, object typeName)
		{
			return ((Assembly)assembly).CreateInstance((string)typeName);
		}

		/// <summary>
		/// This overload of GetTypeFromProgID returns null rather than throwing when the ProgID is
		/// not registered.
		/// </summary>
		internal static Type GetTypeFromProgId(object progId)
		{
			return Type.GetTypeFromProgID((string)progId);
		}

		internal static void DisposeObject(object disposable)
		{
			((IDisposable)disposable).Dispose();
		}

		/// <summary>
		/// Dispose(bool) is protected on the form, and this static method can call it because it is
		/// declared inside BuildFields.
		/// </summary>
		internal static void DisposeForm(object form, bool disposing)
		{
			((BuildFields)form).Dispose(disposing);
		}

		/// <summary>
		/// This must be balanced by ResumeControlLayout on the same control, or layout stays
		/// suspended.
		/// </summary>
		internal static void SuspendControlLayout(object control)
		{
			((Control)control).SuspendLayout();
		}

		internal static object GetTextEditProperties(object textEdit)
		{
			return ((TextEdit)textEdit).Properties;
		}

		/// <summary>
		/// Each BeginInit must be matched by EndInitControl on the same component once its
		/// properties are set.
		/// </summary>
		internal static void BeginInitControl(object component)
		{
			((ISupportInitialize)component).BeginInit();
		}

		/// <summary>
		/// This is matched by ResumeFormLayout on the same form.
		/// </summary>
		internal static void SuspendFormLayout(object form)
		{
			((XtraForm)form).SuspendLayout();
		}

		internal static void SetControlLocation(object control, Point location)
		{
			((Control)control).Location = location;
		}

		internal static void SetControlName(object control, object name)
		{
			((Control)control).Name = (string)name;
		}

		internal static void SetControlSize(object control, Size size)
		{
			((Control)control).Size = size;
		}

		internal static void SetControlTabIndex(object control, int tabIndex)
		{
			((Control)control).TabIndex = tabIndex;
		}

		internal static object GetControlChildren(object control)
		{
			return ((Control)control).Controls;
		}

		internal static void AddControlToCollection(object collection, object control)
		{
			((Control.ControlCollection)collection).Add((Control)control);
		}

		internal static void SetGroupBoxTabStop(object groupBox, bool value)
		{
			((GroupBox)groupBox).TabStop = value;
		}

		internal static void SetControlAutoSize(object control, bool value)
		{
			((Control)control).AutoSize = value;
		}

		internal static void SetCheckBoxChecked(object checkBox, bool value)
		{
			((CheckBox)checkBox).Checked = value;
		}

		/// <summary>
		/// Setting CheckState also updates Checked: Checked and Indeterminate both read back as
		/// checked.
		/// </summary>
		internal static void SetCheckBoxState(object checkBox, CheckState state)
		{
			((CheckBox)checkBox).CheckState = state;
		}

		internal static void SetButtonVisualStyle(object button, bool value)
		{
			((ButtonBase)button).UseVisualStyleBackColor = value;
		}

		/// <summary>
		/// This always returns Color.Red. Callers pass it to SetControlForeColor to mark a control.
		/// </summary>
		internal static Color GetWarningColor()
		{
			return Color.Red;
		}

		internal static void SetControlForeColor(object control, Color color)
		{
			((Control)control).ForeColor = color;
		}

		/// <summary>
		/// Each call adds another subscription, so registering the same handler twice makes it run
		/// twice per click.
		/// </summary>
		internal static void AddControlClickHandler(object control, object handler)
		{
			((Control)control).Click += (EventHandler)handler;
		}

		/// <summary>
		/// The properties object is the one returned by GetTextEditProperties. A non-null mask
		/// character hides the typed text.
		/// </summary>
		internal static void SetPasswordMaskChar(object properties, char maskChar)
		{
			((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)properties).PasswordChar = maskChar;
		}

		internal static void SetControlVisible(object control, bool value)
		{
			((Control)control).Visible = value;
		}

		internal static object GetFormAppearance(object form)
		{
			return ((XtraForm)form).Appearance;
		}

		internal static Color GetSystemControlColor()
		{
			return SystemColors.Control;
		}

		internal static void SetAppearanceBackColor(object appearance, Color color)
		{
			((DevExpress.Utils.AppearanceObject)appearance).BackColor = color;
		}

		internal static object GetAppearanceOptions(object appearance)
		{
			return ((DevExpress.Utils.AppearanceObject)appearance).Options;
		}

		/// <summary>
		/// DevExpress appearances apply BackColor only when UseBackColor is true, so this pairs
		/// with SetAppearanceBackColor.
		/// </summary>
		internal static void SetUseBackColor(object options, bool value)
		{
			((DevExpress.Utils.AppearanceOptions)options).UseBackColor = value;
		}

		/// <summary>
		/// AutoScaleDimensions is used together with the mode set by SetAutoScaleMode to scale
		/// child controls when the form is shown at a different font or DPI.
		/// </summary>
		internal static void SetAutoScaleDimensions(object container, SizeF dimensions)
		{
			((ContainerControl)container).AutoScaleDimensions = dimensions;
		}

		internal static void SetAutoScaleMode(object container, AutoScaleMode mode)
		{
			((ContainerControl)container).AutoScaleMode = mode;
		}

		internal static void SetFormClientSize(object form, Size size)
		{
			((System.Windows.Forms.Form)form).ClientSize = size;
		}

		internal static object GetFormControls(object control)
		{
			return ((Control)control).Controls;
		}

		internal static void SetFormBorderStyle(object form, FormBorderStyle borderStyle)
		{
			((System.Windows.Forms.Form)form).FormBorderStyle = borderStyle;
		}

		internal static void SetControlCaption(object control, object name)
		{
			((Control)control).Name = (string)name;
		}

		internal static void SetFormShowIcon(object form, bool value)
		{
			((XtraForm)form).ShowIcon = value;
		}

		/// <summary>
		/// Passing true lays out the control immediately and applies the changes queued since
		/// SuspendControlLayout.
		/// </summary>
		internal static void ResumeControlLayout(object control, bool performLayout)
		{
			((Control)control).ResumeLayout(performLayout);
		}

		internal static void PerformControlLayout(object control)
		{
			((Control)control).PerformLayout();
		}

		/// <summary>
		/// This completes the BeginInitControl call on the same component. Property changes made
		/// between the two calls are applied here.
		/// </summary>
		internal static void EndInitControl(object component)
		{
			((ISupportInitialize)component).EndInit();
		}

		/// <summary>
		/// This closes SuspendFormLayout. Passing false defers layout until PerformControlLayout or
		/// the next layout event.
		/// </summary>
		internal static void ResumeFormLayout(object form, bool performLayout)
		{
			((XtraForm)form).ResumeLayout(performLayout);
		}
	}
}
