/*
 * Dialog that lets the user pick which grid columns to show and in what order, then saves that
 * choice to a text file at the path passed in. On load, the assigned list is filled from the
 * captions of the grid's column collection. The available list gets the Policy sub-entity's field
 * display names, minus six excluded localized names and any name already assigned. Add, remove and
 * double-clicks move items between the lists, and the move buttons reorder the assigned list. OK
 * writes a name line and a width line for each assigned item, Reset deletes the file, and Cancel
 * just closes.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.CustomEntities;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using Act.UI;

namespace QBImportTable
{
  public class CustomizeColumns : System.Windows.Forms.Form
  {
    private Act.UI.ActApplication actApp;
    private Act.Framework.CustomEntities.CustomEntityDescriptor edt;

    /// <summary>
    /// Grid columns whose captions seed the assigned list and whose widths are saved on OK.
    /// </summary>
    private DevExpress.XtraGrid.Columns.GridColumnCollection col;
    /// <summary>
    /// Path of the settings file that OK overwrites and Reset deletes.
    /// </summary>
    private string conf;

    public System.Windows.Forms.GroupBox groupBox1;
    public System.Windows.Forms.GroupBox groupBox2;
    public System.Windows.Forms.Button btn_Reset;
    public System.Windows.Forms.Button btn_AddColumn;
    public System.Windows.Forms.Button btn_RemoveColumn;
    public System.Windows.Forms.Button btn_MoveUp;
    public System.Windows.Forms.Button btn_MoveDown;
    public System.Windows.Forms.ListView lst_Available;
    public System.Windows.Forms.ListView lst_Assigned;
    public System.Windows.Forms.Button btn_Ok;
    public System.Windows.Forms.Button btn_Cancel;
    public System.Windows.Forms.ColumnHeader columnHeader1;
    public System.Windows.Forms.ColumnHeader columnHeader2;

    public System.ComponentModel.IContainer components;

    public CustomizeColumns(Act.UI.ActApplication APP, Act.Framework.CustomEntities.CustomEntityDescriptor desc, DevExpress.XtraGrid.Columns.GridColumnCollection col, string conf)
    {
      this.actApp = APP;
      this.conf = conf;
      this.col = col;
      InitializeComponent();
      // Load fires only when the form is shown, after the constructor returns, so the descriptor
      // is set before its only use.
      this.edt = desc;
    }

    //用意したフォームをロードするときのLoadイベントハンドラ
    public void CustomizeColumns_Load(object sender, System.EventArgs e)
    {
      CustomSubEntityManager<Policy> manager;
      CustomEntityFieldDescriptor[] fields;
      for (int j = 0; j < col.Count; j++)
      {
        lst_Assigned.Items.Add(col[j].Caption);
      }
      manager = ((CustomEntityManager)this.actApp.ActFramework.CustomEntities).GetSubEntityManager<Policy>(this.edt);
      fields = (CustomEntityFieldDescriptor[])manager.GetCustomEntityFieldDescriptors();
      for (int i = 0; i < fields.Length; i++)
      {
        string name = fields[i].DisplayName;
        // Fields whose display name equals any of these six localized strings are never offered.
        if (name == GetLocalizedText(15032) || name == GetLocalizedText(15584) || name == GetLocalizedText(15684) || name == GetLocalizedText(15774) || name == GetLocalizedText(15850) || name == GetLocalizedText(15916))
        {
          continue;
        }
        bool assigned = false;
        // Exact text match against the assigned captions keeps a name out of both lists at once.
        for (int j = 0; j < lst_Assigned.Items.Count; j++)
        {
          if (name == lst_Assigned.Items[j].Text)
          {
            assigned = true;
            break;
          }
        }
        if (!assigned)
        {
          lst_Available.Items.Add(name);
        }
      }
    }

    public void btn_Reset_Click(object sender, System.EventArgs e)
    {
      try
      {
        // Any exception from the delete is swallowed so the dialog still closes.
        File.Delete(conf);
      }
      catch { }

      Close();
    }

    public void btn_MoveUp_Click(object sender, System.EventArgs e)
    {
      int selectedIndex = 0;
      if (lst_Assigned.SelectedItems.Count == 0)
      {
        return;
      }

      selectedIndex = lst_Assigned.SelectedItems[0].Index;
      if (selectedIndex == 0)
      {
        return;
      }

      ListViewItem lItem = lst_Assigned.Items[selectedIndex];
      // Remove then insert one slot higher swaps the item with its upper neighbour: the item at 3
      // moves to 2, the old item at 2 lands on 3, and 3's selection is cleared.
      lst_Assigned.Items.Remove(lItem);
      lst_Assigned.Items.Insert(selectedIndex - 1, lItem);
      lst_Assigned.Items[selectedIndex].Selected = false;
      lst_Assigned.Items[selectedIndex - 1].Selected = true;

      lst_Assigned.Focus();
    }

    public void btn_MoveDown_Click(object sender, System.EventArgs e)
    {
      int selectedIndex = 0;
      if (lst_Assigned.SelectedItems.Count == 0)
      {
        return;
      }

      selectedIndex = lst_Assigned.SelectedItems[0].Index;
      if (selectedIndex == lst_Assigned.Items.Count - 1)
      {
        return;
      }

      // Mirror of move-up: the item at 2 moves to 3 and the displaced neighbour drops back to 2.
      ListViewItem lItem = lst_Assigned.Items[selectedIndex];
      lst_Assigned.Items.Remove(lItem);
      lst_Assigned.Items.Insert(selectedIndex + 1, lItem);
      lst_Assigned.Items[selectedIndex].Selected = false;
      if (selectedIndex != 0)
      {
        lst_Assigned.Items[selectedIndex + 1].Selected = true;
      }

      lst_Assigned.Focus();
    }

    public void btn_AddColumn_Click(object sender, System.EventArgs e)
    {
      int selectedIndex = 0;
      try
      {
        // Indexing SelectedItems with nothing selected throws, and the catch makes that a no-op;
        // this also covers the double-click path.
        selectedIndex = lst_Available.SelectedItems[0].Index;
      }
      catch
      {
        return;
      }
      ListViewItem lItem = lst_Available.Items[selectedIndex];
      lst_Available.Items.RemoveAt(selectedIndex);

      lst_Assigned.Items.Add(lItem);
    }

    public void btn_RemoveColumn_Click(object sender, System.EventArgs e)
    {
      int selectedIndex = 0;
      try
      {
        selectedIndex = lst_Assigned.SelectedItems[0].Index;
      }
      catch
      {
        return;
      }
      ListViewItem lItem = lst_Assigned.Items[selectedIndex];
      lst_Assigned.Items.RemoveAt(selectedIndex);

      // The same item object returns; because lst_Available sorts ascending, it lands in order
      // rather than at the end.
      lst_Available.Items.Add(lItem);
    }

    public void btn_Cancel_Click(object sender, System.EventArgs e)
    {
      Close();
    }

    public void btn_Ok_Click(object sender, System.EventArgs e)
    {
      StreamWriter sw;
      int i;
      int num;

      // false overwrites any existing file instead of appending.
      sw = new StreamWriter(conf, false);
      for (i = 0; i < this.lst_Assigned.Items.Count; i++)
      {
        num = -1;
        // num is the index of the grid column with the same caption, or -1 if the item came from
        // the available list.
        for (int j = 0; j < this.col.Count; j++)
        {
          if (this.lst_Assigned.Items[i].Text == this.col[j].Caption)
          {
            num = j;
            break;
          }
        }

        // One particular localized caption is saved as a different localized name; every other
        // item is saved as shown.
        if (this.lst_Assigned.Items[i].Text == GetLocalizedText(30668))
        {
          sw.WriteLine(GetLocalizedText(1192));
        }
        else
        {
          sw.WriteLine(this.lst_Assigned.Items[i].Text);
        }

        // Existing columns keep their current width, new ones get a fixed localized text instead;
        // two items, one existing at width 75 and one new, give four lines.
        if (num != -1)
        {
          sw.WriteLine(this.col[num].Width.ToString());
        }
        else
        {
          sw.WriteLine(GetLocalizedText(30706));
        }
      }
      sw.Close();
      Close();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the controls and wires Load, the clicks and the double-clicks to the handlers above;
    /// captions come from GetLocalizedText, so the string table must be usable at construction.
    /// </summary>
    public void InitializeComponent()
    {
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.lst_Available = new System.Windows.Forms.ListView();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.lst_Assigned = new System.Windows.Forms.ListView();
      this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
      this.btn_Reset = new System.Windows.Forms.Button();
      this.btn_AddColumn = new System.Windows.Forms.Button();
      this.btn_RemoveColumn = new System.Windows.Forms.Button();
      this.btn_MoveUp = new System.Windows.Forms.Button();
      this.btn_MoveDown = new System.Windows.Forms.Button();
      this.btn_Ok = new System.Windows.Forms.Button();
      this.btn_Cancel = new System.Windows.Forms.Button();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
      this.groupBox1.Controls.Add(this.lst_Available);
      this.groupBox1.Location = new System.Drawing.Point(12, 12);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(200, 203);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = GetLocalizedText(30716);
      // 
      // lst_Available
      // 
      this.lst_Available.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader1 });
      this.lst_Available.Location = new System.Drawing.Point(6, 19);
      this.lst_Available.Name = GetLocalizedText(30754);
      this.lst_Available.Size = new System.Drawing.Size(188, 178);
      this.lst_Available.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.lst_Available.TabIndex = 0;
      this.lst_Available.UseCompatibleStateImageBehavior = false;
      this.lst_Available.View = System.Windows.Forms.View.Details;
      this.lst_Available.DoubleClick += new System.EventHandler(this.btn_AddColumn_Click);
      // 
      // columnHeader1
      // 
      this.columnHeader1.Text = GetLocalizedText(30784);
      this.columnHeader1.Width = 182;
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.lst_Assigned);
      this.groupBox2.Location = new System.Drawing.Point(248, 12);
      this.groupBox2.Name = GetLocalizedText(18998);
      this.groupBox2.Size = new System.Drawing.Size(200, 203);
      this.groupBox2.TabIndex = 1;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = GetLocalizedText(30808);
      // 
      // lst_Assigned
      // 
      this.lst_Assigned.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader2 });
      this.lst_Assigned.Location = new System.Drawing.Point(12, 19);
      this.lst_Assigned.Name = GetLocalizedText(30842);
      this.lst_Assigned.Size = new System.Drawing.Size(188, 178);
      this.lst_Assigned.TabIndex = 8;
      this.lst_Assigned.UseCompatibleStateImageBehavior = false;
      this.lst_Assigned.View = System.Windows.Forms.View.Details;
      this.lst_Assigned.DoubleClick += new System.EventHandler(this.btn_RemoveColumn_Click);
      // 
      // columnHeader2
      // 
      this.columnHeader2.Text = GetLocalizedText(30784);
      this.columnHeader2.Width = 182;
      // 
      // btn_Reset
      // 
      this.btn_Reset.Location = new System.Drawing.Point(18, 221);
      this.btn_Reset.Name = GetLocalizedText(30870);
      this.btn_Reset.Size = new System.Drawing.Size(75, 23);
      this.btn_Reset.TabIndex = 2;
      this.btn_Reset.Text = GetLocalizedText(30892);
      this.btn_Reset.UseVisualStyleBackColor = true;
      this.btn_Reset.Click += new System.EventHandler(this.btn_Reset_Click);
      // 
      // btn_AddColumn
      // 
      this.btn_AddColumn.Location = new System.Drawing.Point(212, 61);
      this.btn_AddColumn.Name = GetLocalizedText(30906);
      this.btn_AddColumn.Size = new System.Drawing.Size(30, 23);
      this.btn_AddColumn.TabIndex = 3;
      this.btn_AddColumn.Text = GetLocalizedText(30936);
      this.btn_AddColumn.UseVisualStyleBackColor = true;
      this.btn_AddColumn.Click += new System.EventHandler(this.btn_AddColumn_Click);
      // 
      // btn_RemoveColumn
      // 
      this.btn_RemoveColumn.Location = new System.Drawing.Point(212, 90);
      this.btn_RemoveColumn.Name = GetLocalizedText(30942);
      this.btn_RemoveColumn.Size = new System.Drawing.Size(30, 23);
      this.btn_RemoveColumn.TabIndex = 4;
      this.btn_RemoveColumn.Text = GetLocalizedText(30978);
      this.btn_RemoveColumn.UseVisualStyleBackColor = true;
      this.btn_RemoveColumn.Click += new System.EventHandler(this.btn_RemoveColumn_Click);
      // 
      // btn_MoveUp
      // 
      this.btn_MoveUp.Location = new System.Drawing.Point(454, 41);
      this.btn_MoveUp.Name = GetLocalizedText(30984);
      this.btn_MoveUp.Size = new System.Drawing.Size(75, 23);
      this.btn_MoveUp.TabIndex = 6;
      this.btn_MoveUp.Text = GetLocalizedText(31008);
      this.btn_MoveUp.UseVisualStyleBackColor = true;
      this.btn_MoveUp.Click += new System.EventHandler(this.btn_MoveUp_Click);
      // 
      // btn_MoveDown
      // 
      this.btn_MoveDown.Location = new System.Drawing.Point(454, 70);
      this.btn_MoveDown.Name = GetLocalizedText(31026);
      this.btn_MoveDown.Size = new System.Drawing.Size(75, 23);
      this.btn_MoveDown.TabIndex = 7;
      this.btn_MoveDown.Text = GetLocalizedText(31054);
      this.btn_MoveDown.UseVisualStyleBackColor = true;
      this.btn_MoveDown.Click += new System.EventHandler(this.btn_MoveDown_Click);
      // 
      // btn_Ok
      // 
      this.btn_Ok.Location = new System.Drawing.Point(373, 221);
      this.btn_Ok.Name = GetLocalizedText(31076);
      this.btn_Ok.Size = new System.Drawing.Size(75, 23);
      this.btn_Ok.TabIndex = 8;
      this.btn_Ok.Text = GetLocalizedText(29150);
      this.btn_Ok.UseVisualStyleBackColor = true;
      this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
      // 
      // btn_Cancel
      // 
      this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btn_Cancel.Location = new System.Drawing.Point(454, 221);
      this.btn_Cancel.Name = GetLocalizedText(718);
      this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
      this.btn_Cancel.TabIndex = 9;
      this.btn_Cancel.Text = GetLocalizedText(742);
      this.btn_Cancel.UseVisualStyleBackColor = true;
      this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
      // 
      // CustomizeColumns
      // 
      this.AcceptButton = this.btn_Ok;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btn_Cancel;
      this.ClientSize = new System.Drawing.Size(541, 258);
      this.Controls.Add(this.btn_Cancel);
      this.Controls.Add(this.btn_Ok);
      this.Controls.Add(this.btn_MoveDown);
      this.Controls.Add(this.btn_MoveUp);
      this.Controls.Add(this.btn_RemoveColumn);
      this.Controls.Add(this.btn_AddColumn);
      this.Controls.Add(this.btn_Reset);
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.groupBox1);
      this.Name = GetLocalizedText(31092);
      this.Text = GetLocalizedText(31128);
      this.Load += new System.EventHandler(this.CustomizeColumns_Load);
      this.groupBox1.ResumeLayout(false);
      this.groupBox2.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Every caption and control name here is fetched by numeric id from the shared string table.
    /// </summary>
    internal static string GetLocalizedText(int id)
    {
      return StringResources.StringTable.GetString(id);
    }
  }
}
