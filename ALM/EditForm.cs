/*
 * Provides a tool window that edits the layout held by an ALMEngine, through four tab pages for
 * areas, constraints, rows and columns. The constructor fills the combo boxes from the engine's
 * LayoutSpec and from the names of the parent's child controls, then creates one ALMEditor that
 * all pages share. Entering a page swaps the parent's children for that editor and sets its mode.
 * UpdateEditForm copies the editor's current selection into the controls for that mode. The change
 * handlers write edits back to the editor's selected area, row or column, then redraw the editor
 * and re-run the parent's layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LinearProgramming;

namespace ALM
{
    public class EditForm : Form
    {
        private const int TOL = 3;

        private Label nameLabel;
        private Label leftLabel;
        private Label bottomLabel;
        private Label rightLabel;
        private Label topLabel;
        private ComboBox nameBox;
        private ComboBox leftBox;
        private ComboBox bottomBox;
        private ComboBox rightBox;
        private ComboBox topBox;
        private TabControl editFormTabContent;
        private TabPage areaPage;
        private TabPage constraintPage;
        private Label prefWidthLabel;
        private TextBox prefWidthBox;
        private TextBox prefHeightBox;
        private Label prefHeightLabel;
        private Label hAlignLabel;
        private TextBox rightMarBox;
        private Label rightMarLabel;
        private TextBox bottomMarBox;
        private Label bottomMarLabel;
        private TextBox leftMarBox;
        private Label leftMarLabel;
        private TextBox topMarBox;
        private Label topMarLabel;
        private Label VAlignLabel;
        private ComboBox vAlignBox;
        private ComboBox hAlignBox;
        internal ComboBox constraintBox;
        private Label constraintLabel;
        private TextBox constEquationBox;
        private Label posPenaltylabel;
        private TextBox negPenaltyTextBox;
        private TextBox posPenaltyTextBox;
        private Label negPenaltyLabel;
        internal CheckBox showXTabBox;
        private Label showYTabLabel;
        private Label showXTabLabel;
        internal CheckBox showYTabBox;
        private TabPage rowPage;
        private TabPage columnPage;
        private Label rowSelectionLabel;
        internal ComboBox rowBox;
        private Label columnSelectionLabel;
        internal ComboBox columnBox;

        /// <summary>
        /// Container being edited. The constructor reads its children's names, each page's Enter
        /// handler replaces its children with the editor, and most handlers call PerformLayout on
        /// it after an edit.
        /// </summary>
        private Control parent;
        /// <summary>
        /// Supplies the LayoutSpec whose tabs, constraints, rows and columns fill the boxes and
        /// receive new tabs and rows; QuitEdit is called on it when the form closes.
        /// </summary>
        private ALMEngine aLMEngine;
        private List<Control> savedEditControls;
        /// <summary>
        /// Single editor control shared by all pages. Its mode picks the branch UpdateEditForm
        /// runs, and its selectedArea, selectedTabs, selectedRow and selectedColumn are the state
        /// the handlers read and write.
        /// </summary>
        private ALMEditor aLMEditor;

      

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, when managed objects may
        /// still be touched, then lets the base form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameBox = new System.Windows.Forms.ComboBox();
            this.leftLabel = new System.Windows.Forms.Label();
            this.bottomLabel = new System.Windows.Forms.Label();
            this.rightLabel = new System.Windows.Forms.Label();
            this.topLabel = new System.Windows.Forms.Label();
            this.leftBox = new System.Windows.Forms.ComboBox();
            this.bottomBox = new System.Windows.Forms.ComboBox();
            this.rightBox = new System.Windows.Forms.ComboBox();
            this.topBox = new System.Windows.Forms.ComboBox();
            this.editFormTabContent = new System.Windows.Forms.TabControl();
            this.areaPage = new System.Windows.Forms.TabPage();
            this.showYTabLabel = new System.Windows.Forms.Label();
            this.showXTabLabel = new System.Windows.Forms.Label();
            this.showYTabBox = new System.Windows.Forms.CheckBox();
            this.showXTabBox = new System.Windows.Forms.CheckBox();
            this.vAlignBox = new System.Windows.Forms.ComboBox();
            this.hAlignBox = new System.Windows.Forms.ComboBox();
            this.rightMarBox = new System.Windows.Forms.TextBox();
            this.rightMarLabel = new System.Windows.Forms.Label();
            this.bottomMarBox = new System.Windows.Forms.TextBox();
            this.bottomMarLabel = new System.Windows.Forms.Label();
            this.leftMarBox = new System.Windows.Forms.TextBox();
            this.leftMarLabel = new System.Windows.Forms.Label();
            this.topMarBox = new System.Windows.Forms.TextBox();
            this.topMarLabel = new System.Windows.Forms.Label();
            this.VAlignLabel = new System.Windows.Forms.Label();
            this.hAlignLabel = new System.Windows.Forms.Label();
            this.prefHeightBox = new System.Windows.Forms.TextBox();
            this.prefHeightLabel = new System.Windows.Forms.Label();
            this.prefWidthBox = new System.Windows.Forms.TextBox();
            this.prefWidthLabel = new System.Windows.Forms.Label();
            this.constraintPage = new System.Windows.Forms.TabPage();
            this.negPenaltyTextBox = new System.Windows.Forms.TextBox();
            this.posPenaltyTextBox = new System.Windows.Forms.TextBox();
            this.negPenaltyLabel = new System.Windows.Forms.Label();
            this.posPenaltylabel = new System.Windows.Forms.Label();
            this.constEquationBox = new System.Windows.Forms.TextBox();
            this.constraintLabel = new System.Windows.Forms.Label();
            this.constraintBox = new System.Windows.Forms.ComboBox();
            this.rowPage = new System.Windows.Forms.TabPage();
            this.rowSelectionLabel = new System.Windows.Forms.Label();
            this.rowBox = new System.Windows.Forms.ComboBox();
            this.columnPage = new System.Windows.Forms.TabPage();
            this.columnSelectionLabel = new System.Windows.Forms.Label();
            this.columnBox = new System.Windows.Forms.ComboBox();
            this.editFormTabContent.SuspendLayout();
            this.areaPage.SuspendLayout();
            this.constraintPage.SuspendLayout();
            this.rowPage.SuspendLayout();
            this.columnPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.BackColor = System.Drawing.SystemColors.Window;
            this.nameLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this.nameLabel.Location = new System.Drawing.Point(1, 3);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(44, 13);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Content";
            // 
            // nameBox
            // 
            this.nameBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.nameBox.FormattingEnabled = true;
            this.nameBox.Location = new System.Drawing.Point(91, 0);
            this.nameBox.Name = "nameBox";
            this.nameBox.Size = new System.Drawing.Size(105, 21);
            this.nameBox.TabIndex = 8;
            this.nameBox.SelectedValueChanged += new System.EventHandler(this.nameBox_SelectedValueChanged);
            // 
            // leftLabel
            // 
            this.leftLabel.AutoSize = true;
            this.leftLabel.BackColor = System.Drawing.SystemColors.Window;
            this.leftLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this.leftLabel.Location = new System.Drawing.Point(3, 30);
            this.leftLabel.Name = "leftLabel";
            this.leftLabel.Size = new System.Drawing.Size(25, 13);
            this.leftLabel.TabIndex = 9;
            this.leftLabel.Text = "Left";
            // 
            // bottomLabel
            // 
            this.bottomLabel.AutoSize = true;
            this.bottomLabel.BackColor = System.Drawing.SystemColors.Window;
            this.bottomLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this.bottomLabel.Location = new System.Drawing.Point(3, 115);
            this.bottomLabel.Name = "bottomLabel";
            this.bottomLabel.Size = new System.Drawing.Size(40, 13);
            this.bottomLabel.TabIndex = 11;
            this.bottomLabel.Text = "Bottom";
            // 
            // rightLabel
            // 
            this.rightLabel.AutoSize = true;
            this.rightLabel.BackColor = System.Drawing.SystemColors.Window;
            this.rightLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this.rightLabel.Location = new System.Drawing.Point(1, 88);
            this.rightLabel.Name = "rightLabel";
            this.rightLabel.Size = new System.Drawing.Size(32, 13);
            this.rightLabel.TabIndex = 13;
            this.rightLabel.Text = "Right";
            // 
            // topLabel
            // 
            this.topLabel.AutoSize = true;
            this.topLabel.BackColor = System.Drawing.SystemColors.Window;
            this.topLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this.topLabel.Location = new System.Drawing.Point(1, 59);
            this.topLabel.Name = "topLabel";
            this.topLabel.Size = new System.Drawing.Size(26, 13);
            this.topLabel.TabIndex = 15;
            this.topLabel.Text = "Top";
            // 
            // leftBox
            // 
            this.leftBox.FormattingEnabled = true;
            this.leftBox.Location = new System.Drawing.Point(142, 27);
            this.leftBox.Name = "leftBox";
            this.leftBox.Size = new System.Drawing.Size(50, 21);
            this.leftBox.TabIndex = 16;
            this.leftBox.SelectionChangeCommitted += new System.EventHandler(this.leftBox_SelectionChangeCommitted);
            // 
            // bottomBox
            // 
            this.bottomBox.FormattingEnabled = true;
            this.bottomBox.Location = new System.Drawing.Point(142, 115);
            this.bottomBox.Name = "bottomBox";
            this.bottomBox.Size = new System.Drawing.Size(50, 21);
            this.bottomBox.TabIndex = 17;
            this.bottomBox.SelectionChangeCommitted += new System.EventHandler(this.bottomBox_SelectionChangeCommitted);
            // 
            // rightBox
            // 
            this.rightBox.FormattingEnabled = true;
            this.rightBox.Location = new System.Drawing.Point(142, 88);
            this.rightBox.Name = "rightBox";
            this.rightBox.Size = new System.Drawing.Size(50, 21);
            this.rightBox.TabIndex = 18;
            this.rightBox.SelectionChangeCommitted += new System.EventHandler(this.rightBox_SelectionChangeCommitted);
            // 
            // topBox
            // 
            this.topBox.FormattingEnabled = true;
            this.topBox.Location = new System.Drawing.Point(142, 59);
            this.topBox.Name = "topBox";
            this.topBox.Size = new System.Drawing.Size(50, 21);
            this.topBox.TabIndex = 19;
            this.topBox.SelectionChangeCommitted += new System.EventHandler(this.topBox_SelectionChangeCommitted);
            // 
            // editFormTabContent
            // 
            this.editFormTabContent.Controls.Add(this.areaPage);
            this.editFormTabContent.Controls.Add(this.constraintPage);
            this.editFormTabContent.Controls.Add(this.rowPage);
            this.editFormTabContent.Controls.Add(this.columnPage);
            this.editFormTabContent.Location = new System.Drawing.Point(3, 1);
            this.editFormTabContent.Name = "editFormTabContent";
            this.editFormTabContent.SelectedIndex = 0;
            this.editFormTabContent.Size = new System.Drawing.Size(220, 455);
            this.editFormTabContent.TabIndex = 20;
            // 
            // areaPage
            // 
            this.areaPage.Controls.Add(this.showYTabLabel);
            this.areaPage.Controls.Add(this.showXTabLabel);
            this.areaPage.Controls.Add(this.showYTabBox);
            this.areaPage.Controls.Add(this.showXTabBox);
            this.areaPage.Controls.Add(this.vAlignBox);
            this.areaPage.Controls.Add(this.hAlignBox);
            this.areaPage.Controls.Add(this.rightMarBox);
            this.areaPage.Controls.Add(this.rightMarLabel);
            this.areaPage.Controls.Add(this.bottomMarBox);
            this.areaPage.Controls.Add(this.bottomMarLabel);
            this.areaPage.Controls.Add(this.leftMarBox);
            this.areaPage.Controls.Add(this.leftMarLabel);
            this.areaPage.Controls.Add(this.topMarBox);
            this.areaPage.Controls.Add(this.topMarLabel);
            this.areaPage.Controls.Add(this.VAlignLabel);
            this.areaPage.Controls.Add(this.hAlignLabel);
            this.areaPage.Controls.Add(this.prefHeightBox);
            this.areaPage.Controls.Add(this.prefHeightLabel);
            this.areaPage.Controls.Add(this.prefWidthBox);
            this.areaPage.Controls.Add(this.prefWidthLabel);
            this.areaPage.Controls.Add(this.nameLabel);
            this.areaPage.Controls.Add(this.bottomBox);
            this.areaPage.Controls.Add(this.rightBox);
            this.areaPage.Controls.Add(this.topBox);
            this.areaPage.Controls.Add(this.nameBox);
            this.areaPage.Controls.Add(this.leftBox);
            this.areaPage.Controls.Add(this.leftLabel);
            this.areaPage.Controls.Add(this.bottomLabel);
            this.areaPage.Controls.Add(this.rightLabel);
            this.areaPage.Controls.Add(this.topLabel);
            this.areaPage.Location = new System.Drawing.Point(4, 22);
            this.areaPage.Name = "areaPage";
            this.areaPage.Padding = new System.Windows.Forms.Padding(3);
            this.areaPage.Size = new System.Drawing.Size(212, 429);
            this.areaPage.TabIndex = 0;
            this.areaPage.Text = "Areas";
            this.areaPage.UseVisualStyleBackColor = true;
            this.areaPage.Enter += new System.EventHandler(this.areaPage_Enter);
            // 
            // showYTabLabel
            // 
            this.showYTabLabel.AutoSize = true;
            this.showYTabLabel.BackColor = System.Drawing.SystemColors.Window;
            this.showYTabLabel.Location = new System.Drawing.Point(1, 402);
            this.showYTabLabel.Name = "showYTabLabel";
            this.showYTabLabel.Size = new System.Drawing.Size(71, 13);
            this.showYTabLabel.TabIndex = 42;
            this.showYTabLabel.Text = "Show Y Tabs";
            // 
            // showXTabLabel
            // 
            this.showXTabLabel.AutoSize = true;
            this.showXTabLabel.BackColor = System.Drawing.SystemColors.Window;
            this.showXTabLabel.Location = new System.Drawing.Point(1, 375);
            this.showXTabLabel.Name = "showXTabLabel";
            this.showXTabLabel.Size = new System.Drawing.Size(71, 13);
            this.showXTabLabel.TabIndex = 41;
            this.showXTabLabel.Text = "Show X Tabs";
            // 
            // showYTabBox
            // 
            this.showYTabBox.AutoSize = true;
            this.showYTabBox.Location = new System.Drawing.Point(160, 401);
            this.showYTabBox.Name = "showYTabBox";
            this.showYTabBox.Size = new System.Drawing.Size(15, 14);
            this.showYTabBox.TabIndex = 40;
            this.showYTabBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.showYTabBox.UseVisualStyleBackColor = true;
            this.showYTabBox.CheckedChanged += new System.EventHandler(this.showYTabBox_CheckedChanged);
            // 
            // showXTabBox
            // 
            this.showXTabBox.AutoSize = true;
            this.showXTabBox.Location = new System.Drawing.Point(160, 374);
            this.showXTabBox.Name = "showXTabBox";
            this.showXTabBox.Size = new System.Drawing.Size(15, 14);
            this.showXTabBox.TabIndex = 39;
            this.showXTabBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.showXTabBox.UseVisualStyleBackColor = true;
            this.showXTabBox.CheckedChanged += new System.EventHandler(this.showXTabBox_CheckedChanged);
            // 
            // vAlignBox
            // 
            this.vAlignBox.FormattingEnabled = true;
            this.vAlignBox.Location = new System.Drawing.Point(139, 232);
            this.vAlignBox.Name = "vAlignBox";
            this.vAlignBox.Size = new System.Drawing.Size(57, 21);
            this.vAlignBox.TabIndex = 38;
            this.vAlignBox.SelectionChangeCommitted += new System.EventHandler(this.vAlignBox_SelectionChangeCommitted);
            // 
            // hAlignBox
            // 
            this.hAlignBox.FormattingEnabled = true;
            this.hAlignBox.Location = new System.Drawing.Point(139, 206);
            this.hAlignBox.Name = "hAlignBox";
            this.hAlignBox.Size = new System.Drawing.Size(57, 21);
            this.hAlignBox.TabIndex = 37;
            this.hAlignBox.SelectionChangeCommitted += new System.EventHandler(this.hAlignBox_SelectionChangeCommitted);
            // 
            // rightMarBox
            // 
            this.rightMarBox.Location = new System.Drawing.Point(139, 319);
            this.rightMarBox.Name = "rightMarBox";
            this.rightMarBox.Size = new System.Drawing.Size(53, 20);
            this.rightMarBox.TabIndex = 36;
            this.rightMarBox.TextChanged += new System.EventHandler(this.rightMarBox_TextChanged);
            // 
            // rightMarLabel
            // 
            this.rightMarLabel.AutoSize = true;
            this.rightMarLabel.BackColor = System.Drawing.SystemColors.Window;
            this.rightMarLabel.Location = new System.Drawing.Point(1, 322);
            this.rightMarLabel.Name = "rightMarLabel";
            this.rightMarLabel.Size = new System.Drawing.Size(67, 13);
            this.rightMarLabel.TabIndex = 35;
            this.rightMarLabel.Text = "Right Margin";
            // 
            // bottomMarBox
            // 
            this.bottomMarBox.Location = new System.Drawing.Point(139, 348);
            this.bottomMarBox.Name = "bottomMarBox";
            this.bottomMarBox.Size = new System.Drawing.Size(53, 20);
            this.bottomMarBox.TabIndex = 34;
            this.bottomMarBox.TextChanged += new System.EventHandler(this.bottomMarBox_TextChanged);
            // 
            // bottomMarLabel
            // 
            this.bottomMarLabel.AutoSize = true;
            this.bottomMarLabel.BackColor = System.Drawing.SystemColors.Window;
            this.bottomMarLabel.Location = new System.Drawing.Point(1, 348);
            this.bottomMarLabel.Name = "bottomMarLabel";
            this.bottomMarLabel.Size = new System.Drawing.Size(75, 13);
            this.bottomMarLabel.TabIndex = 33;
            this.bottomMarLabel.Text = "Bottom Margin";
            // 
            // leftMarBox
            // 
            this.leftMarBox.Location = new System.Drawing.Point(139, 260);
            this.leftMarBox.Name = "leftMarBox";
            this.leftMarBox.Size = new System.Drawing.Size(53, 20);
            this.leftMarBox.TabIndex = 32;
            this.leftMarBox.TextChanged += new System.EventHandler(this.leftMarBox_TextChanged);
            // 
            // leftMarLabel
            // 
            this.leftMarLabel.AutoSize = true;
            this.leftMarLabel.BackColor = System.Drawing.SystemColors.Window;
            this.leftMarLabel.Location = new System.Drawing.Point(1, 260);
            this.leftMarLabel.Name = "leftMarLabel";
            this.leftMarLabel.Size = new System.Drawing.Size(60, 13);
            this.leftMarLabel.TabIndex = 31;
            this.leftMarLabel.Text = "Left Margin";
            // 
            // topMarBox
            // 
            this.topMarBox.Location = new System.Drawing.Point(139, 286);
            this.topMarBox.Name = "topMarBox";
            this.topMarBox.Size = new System.Drawing.Size(53, 20);
            this.topMarBox.TabIndex = 30;
            this.topMarBox.TextChanged += new System.EventHandler(this.topMarBox_TextChanged);
            // 
            // topMarLabel
            // 
            this.topMarLabel.AutoSize = true;
            this.topMarLabel.BackColor = System.Drawing.SystemColors.Window;
            this.topMarLabel.Location = new System.Drawing.Point(1, 289);
            this.topMarLabel.Name = "topMarLabel";
            this.topMarLabel.Size = new System.Drawing.Size(61, 13);
            this.topMarLabel.TabIndex = 29;
            this.topMarLabel.Text = "Top Margin";
            // 
            // VAlignLabel
            // 
            this.VAlignLabel.AutoSize = true;
            this.VAlignLabel.BackColor = System.Drawing.SystemColors.Window;
            this.VAlignLabel.Location = new System.Drawing.Point(1, 235);
            this.VAlignLabel.Name = "VAlignLabel";
            this.VAlignLabel.Size = new System.Drawing.Size(60, 13);
            this.VAlignLabel.TabIndex = 27;
            this.VAlignLabel.Text = "VAlignment";
            // 
            // hAlignLabel
            // 
            this.hAlignLabel.AutoSize = true;
            this.hAlignLabel.BackColor = System.Drawing.SystemColors.Window;
            this.hAlignLabel.Location = new System.Drawing.Point(1, 209);
            this.hAlignLabel.Name = "hAlignLabel";
            this.hAlignLabel.Size = new System.Drawing.Size(61, 13);
            this.hAlignLabel.TabIndex = 25;
            this.hAlignLabel.Text = "HAlignment";
            // 
            // prefHeightBox
            // 
            this.prefHeightBox.Location = new System.Drawing.Point(139, 174);
            this.prefHeightBox.Name = "prefHeightBox";
            this.prefHeightBox.Size = new System.Drawing.Size(53, 20);
            this.prefHeightBox.TabIndex = 24;
            this.prefHeightBox.TextChanged += new System.EventHandler(this.prefHeightBox_TextChanged);
            // 
            // prefHeightLabel
            // 
            this.prefHeightLabel.AutoSize = true;
            this.prefHeightLabel.BackColor = System.Drawing.SystemColors.Window;
            this.prefHeightLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this.prefHeightLabel.Location = new System.Drawing.Point(1, 177);
            this.prefHeightLabel.Name = "prefHeightLabel";
            this.prefHeightLabel.Size = new System.Drawing.Size(84, 13);
            this.prefHeightLabel.TabIndex = 23;
            this.prefHeightLabel.Text = "Preferred Height";
            // 
            // prefWidthBox
            // 
            this.prefWidthBox.Location = new System.Drawing.Point(139, 145);
            this.prefWidthBox.Name = "prefWidthBox";
            this.prefWidthBox.Size = new System.Drawing.Size(53, 20);
            this.prefWidthBox.TabIndex = 22;
            this.prefWidthBox.TextChanged += new System.EventHandler(this.prefWidthBox_TextChanged);
            // 
            // prefWidthLabel
            // 
            this.prefWidthLabel.AutoSize = true;
            this.prefWidthLabel.BackColor = System.Drawing.SystemColors.Window;
            this.prefWidthLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this.prefWidthLabel.Location = new System.Drawing.Point(1, 145);
            this.prefWidthLabel.Name = "prefWidthLabel";
            this.prefWidthLabel.Size = new System.Drawing.Size(81, 13);
            this.prefWidthLabel.TabIndex = 21;
            this.prefWidthLabel.Text = "Preferred Width";
            // 
            // constraintPage
            // 
            this.constraintPage.Controls.Add(this.negPenaltyTextBox);
            this.constraintPage.Controls.Add(this.posPenaltyTextBox);
            this.constraintPage.Controls.Add(this.negPenaltyLabel);
            this.constraintPage.Controls.Add(this.posPenaltylabel);
            this.constraintPage.Controls.Add(this.constEquationBox);
            this.constraintPage.Controls.Add(this.constraintLabel);
            this.constraintPage.Controls.Add(this.constraintBox);
            this.constraintPage.Location = new System.Drawing.Point(4, 22);
            this.constraintPage.Name = "constraintPage";
            this.constraintPage.Padding = new System.Windows.Forms.Padding(3);
            this.constraintPage.Size = new System.Drawing.Size(212, 429);
            this.constraintPage.TabIndex = 1;
            this.constraintPage.Text = "Constraints";
            this.constraintPage.UseVisualStyleBackColor = true;
            this.constraintPage.Enter += new System.EventHandler(this.constraintPage_Enter);
            // 
            // negPenaltyTextBox
            // 
            this.negPenaltyTextBox.Location = new System.Drawing.Point(181, 97);
            this.negPenaltyTextBox.Name = "negPenaltyTextBox";
            this.negPenaltyTextBox.Size = new System.Drawing.Size(34, 20);
            this.negPenaltyTextBox.TabIndex = 6;
            // 
            // posPenaltyTextBox
            // 
            this.posPenaltyTextBox.Location = new System.Drawing.Point(181, 65);
            this.posPenaltyTextBox.Name = "posPenaltyTextBox";
            this.posPenaltyTextBox.Size = new System.Drawing.Size(34, 20);
            this.posPenaltyTextBox.TabIndex = 5;
            // 
            // negPenaltyLabel
            // 
            this.negPenaltyLabel.AutoSize = true;
            this.negPenaltyLabel.Location = new System.Drawing.Point(7, 104);
            this.negPenaltyLabel.Name = "negPenaltyLabel";
            this.negPenaltyLabel.Size = new System.Drawing.Size(88, 13);
            this.negPenaltyLabel.TabIndex = 4;
            this.negPenaltyLabel.Text = "Negative Penalty";
            // 
            // posPenaltylabel
            // 
            this.posPenaltylabel.AutoSize = true;
            this.posPenaltylabel.Location = new System.Drawing.Point(7, 65);
            this.posPenaltylabel.Name = "posPenaltylabel";
            this.posPenaltylabel.Size = new System.Drawing.Size(82, 13);
            this.posPenaltylabel.TabIndex = 3;
            this.posPenaltylabel.Text = "Positive Penalty";
            // 
            // constEquationBox
            // 
            this.constEquationBox.Location = new System.Drawing.Point(0, 33);
            this.constEquationBox.Name = "constEquationBox";
            this.constEquationBox.Size = new System.Drawing.Size(221, 20);
            this.constEquationBox.TabIndex = 2;
            // 
            // constraintLabel
            // 
            this.constraintLabel.AutoSize = true;
            this.constraintLabel.Location = new System.Drawing.Point(7, 9);
            this.constraintLabel.Name = "constraintLabel";
            this.constraintLabel.Size = new System.Drawing.Size(101, 13);
            this.constraintLabel.TabIndex = 1;
            this.constraintLabel.Text = "Constraint Selection";
            // 
            // constraintBox
            // 
            this.constraintBox.FormattingEnabled = true;
            this.constraintBox.Location = new System.Drawing.Point(114, 6);
            this.constraintBox.Name = "constraintBox";
            this.constraintBox.Size = new System.Drawing.Size(108, 21);
            this.constraintBox.TabIndex = 0;
            this.constraintBox.SelectionChangeCommitted += new System.EventHandler(this.constraintBox_SelectionChangeCommitted);
            // 
            // rowPage
            // 
            this.rowPage.Controls.Add(this.rowSelectionLabel);
            this.rowPage.Controls.Add(this.rowBox);
            this.rowPage.Location = new System.Drawing.Point(4, 22);
            this.rowPage.Name = "rowPage";
            this.rowPage.Padding = new System.Windows.Forms.Padding(3);
            this.rowPage.Size = new System.Drawing.Size(212, 429);
            this.rowPage.TabIndex = 2;
            this.rowPage.Text = "Rows";
            this.rowPage.UseVisualStyleBackColor = true;
            this.rowPage.Enter += new System.EventHandler(this.rowPage_Enter);
            // 
            // rowSelectionLabel
            // 
            this.rowSelectionLabel.AutoSize = true;
            this.rowSelectionLabel.Location = new System.Drawing.Point(-3, 3);
            this.rowSelectionLabel.Name = "rowSelectionLabel";
            this.rowSelectionLabel.Size = new System.Drawing.Size(76, 13);
            this.rowSelectionLabel.TabIndex = 3;
            this.rowSelectionLabel.Text = "Row Selection";
            this.rowSelectionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // rowBox
            // 
            this.rowBox.FormattingEnabled = true;
            this.rowBox.Location = new System.Drawing.Point(104, 0);
            this.rowBox.Name = "rowBox";
            this.rowBox.Size = new System.Drawing.Size(108, 21);
            this.rowBox.TabIndex = 2;
            this.rowBox.SelectionChangeCommitted += new System.EventHandler(this.rowBox_SelectionChangeCommitted);
            // 
            // columnPage
            // 
            this.columnPage.Controls.Add(this.columnSelectionLabel);
            this.columnPage.Controls.Add(this.columnBox);
            this.columnPage.Location = new System.Drawing.Point(4, 22);
            this.columnPage.Name = "columnPage";
            this.columnPage.Padding = new System.Windows.Forms.Padding(3);
            this.columnPage.Size = new System.Drawing.Size(212, 429);
            this.columnPage.TabIndex = 3;
            this.columnPage.Text = "Columns";
            this.columnPage.UseVisualStyleBackColor = true;
            this.columnPage.Enter += new System.EventHandler(this.columnPage_Enter);
            // 
            // columnSelectionLabel
            // 
            this.columnSelectionLabel.AutoSize = true;
            this.columnSelectionLabel.Location = new System.Drawing.Point(-3, 6);
            this.columnSelectionLabel.Name = "columnSelectionLabel";
            this.columnSelectionLabel.Size = new System.Drawing.Size(89, 13);
            this.columnSelectionLabel.TabIndex = 5;
            this.columnSelectionLabel.Text = "Column Selection";
            this.columnSelectionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // columnBox
            // 
            this.columnBox.FormattingEnabled = true;
            this.columnBox.Location = new System.Drawing.Point(104, 3);
            this.columnBox.Name = "columnBox";
            this.columnBox.Size = new System.Drawing.Size(108, 21);
            this.columnBox.TabIndex = 4;
            this.columnBox.SelectionChangeCommitted += new System.EventHandler(this.columnBox_SelectionChangeCommitted);
            // 
            // EditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(235, 468);
            this.Controls.Add(this.editFormTabContent);
            this.Name = "EditForm";
            this.Text = "EditForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EditForm_FormClosed);
            this.editFormTabContent.ResumeLayout(false);
            this.areaPage.ResumeLayout(false);
            this.areaPage.PerformLayout();
            this.constraintPage.ResumeLayout(false);
            this.constraintPage.PerformLayout();
            this.rowPage.ResumeLayout(false);
            this.rowPage.PerformLayout();
            this.columnPage.ResumeLayout(false);
            this.columnPage.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Designer container; it stays null unless assigned, which is why Dispose checks for null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Fills the lists before any page is entered, so the designer's default page, Areas at
        /// index 0, matches the AreaEdit mode given to the editor below.
        /// </summary>
        public EditForm(Control parent, ALMEngine aLMEngine)
        {
            InitializeComponent();
            this.aLMEngine = aLMEngine;
            this.parent = parent;
            // BeginUpdate/EndUpdate stop the list from repainting once per added name.
            nameBox.BeginUpdate();
            foreach (Control cont in parent.Controls)
            {
                // The name is the text after the last colon of the control's ToString. For
                // example, "System.Windows.Forms.Button, Text: OK" gives " OK", with its leading
                // space. With no colon, LastIndexOf returns -1, so the whole string is used.
                // UpdateEditForm and nameBox_SelectedValueChanged derive names the same way, so
                // all three must stay in step.
                nameBox.Items.Add(cont.ToString().Substring(cont.ToString().LastIndexOf(":") + 1));
            }
            nameBox.EndUpdate();
            // "New Tab" is a marker entry. The SelectionChangeCommitted handlers compare the
            // selected item's text to it, and on a match create a tab instead of casting.
            leftBox.Items.Add("New Tab");
            rightBox.Items.Add("New Tab");
            topBox.Items.Add("New Tab");
            bottomBox.Items.Add("New Tab");
            // X tabs feed only the left and right boxes and Y tabs only the top and bottom ones.
            // Variables of any other type are skipped, so every non-marker item in these boxes
            // casts cleanly in the handlers.
            foreach (Variable var in aLMEngine.LayoutSpec.Variables)
            {
                if (var is XTab)
                {
                    leftBox.Items.Add(var);
                    rightBox.Items.Add(var);
                }
                else if (var is YTab)
                {
                    topBox.Items.Add(var);
                    bottomBox.Items.Add(var);
                }
            }

            aLMEditor = new ALMEditor(ALMEditor.Mode.AreaEdit, this.aLMEngine);

            foreach (LinearProgramming.Constraint constr in aLMEngine.LayoutSpec.Constraints)
            {
                constraintBox.Items.Add(constr);
            }

            // This requires at least one constraint in the LayoutSpec; with none, Items[0] throws.
            constraintBox.SelectedItem = constraintBox.Items[0];
            // The editor starts with the first constraint's variables as its selected tabs,
            // matching the selection shown in constraintBox.
            foreach (Variable var in ((Constraint)constraintBox.SelectedItem).Vars)
            {
                aLMEditor.selectedTabs.Add(var);
            }
            // Here the full ToString is shown. The selection handler cuts soft constraints at the
            // first ';'.
            constEquationBox.Text = constraintBox.SelectedItem.ToString();

            // The boxes hold the enum values themselves, so UpdateEditForm can select by assigning
            // the area's value, and the handlers can cast SelectedItem straight back.
            hAlignBox.Items.AddRange(new object[] {
            HorizontalAlignment.LEFT,
            HorizontalAlignment.RIGHT,
            HorizontalAlignment.CENTER,
            HorizontalAlignment.FILL,
            HorizontalAlignment.NONE});

            vAlignBox.Items.AddRange(new object[] {
            VerticalAlignment.TOP,
            VerticalAlignment.BOTTOM,
            VerticalAlignment.CENTER,
            VerticalAlignment.FILL,
            VerticalAlignment.NONE});

            savedEditControls = new List<Control>();


            // "New" is the row marker that rowBox_SelectionChangeCommitted checks for. The column
            // list has no such entry.
            rowBox.Items.Add("New");
            foreach (Row row in aLMEngine.LayoutSpec.Rows)
            {
              rowBox.Items.Add(row);
            }

            foreach(Column column in aLMEngine.LayoutSpec.Columns)
            {
              columnBox.Items.Add(column);
            }
        }

     


    /// <summary>
    /// Pushes the editor's current selection into the controls of the page matching its mode.
    /// Assigning Text raises the TextChanged handlers, but those only write when the parsed value
    /// differs, so refilling with the area's own values changes nothing.
    /// </summary>
    public void UpdateEditForm()
    {
      int sel;
      if(aLMEditor.mode == ALMEditor.Mode.AreaEdit)
      {
        if (aLMEditor.selectedArea == null)
          return;
        // Uses the same after-last-colon name as the constructor, so the text matches an entry in
        // nameBox.
        nameBox.Text = aLMEditor.selectedArea.content.ToString().Substring(aLMEditor.selectedArea.content.ToString().LastIndexOf(":") + 1);
        leftBox.SelectedItem = aLMEditor.selectedArea.Left;
        topBox.SelectedItem = aLMEditor.selectedArea.Top;
        rightBox.SelectedItem = aLMEditor.selectedArea.Right;
        bottomBox.SelectedItem = aLMEditor.selectedArea.Bottom;
        prefWidthBox.Text = aLMEditor.selectedArea.PrefContentSize.Width.ToString();
        prefHeightBox.Text = aLMEditor.selectedArea.PrefContentSize.Height.ToString();
        hAlignBox.SelectedItem = aLMEditor.selectedArea.HAlignment;
        vAlignBox.SelectedItem = aLMEditor.selectedArea.VAlignment;
        leftMarBox.Text = aLMEditor.selectedArea.LeftMargin.ToString();
        topMarBox.Text = aLMEditor.selectedArea.TopMargin.ToString();
        rightMarBox.Text = aLMEditor.selectedArea.RightMargin.ToString();
        bottomMarBox.Text = aLMEditor.selectedArea.BottomMargin.ToString();
      }
      else if(aLMEditor.mode == ALMEditor.Mode.ConstraintEdit)
      {
        // The list is rebuilt so added or removed constraints appear, and the selection is
        // restored by index, not by object. The old index must still be in range after the
        // rebuild. If nothing was selected (-1), SelectedItem is null and the Vars loop below
        // throws.
        sel = constraintBox.SelectedIndex;
        constraintBox.Items.Clear();
        foreach(LinearProgramming.Constraint con in aLMEngine.LayoutSpec.Constraints)
        {
          constraintBox.Items.Add(con);
        }
        constraintBox.SelectedIndex = sel;
        // The editor's selected tabs are replaced, not merged, with the variables of the
        // reselected constraint.
        aLMEditor.selectedTabs.Clear();
        foreach (Variable var in ((Constraint)constraintBox.SelectedItem).Vars)
        {
          aLMEditor.selectedTabs.Add(var);
        }
        constEquationBox.Text = ((Constraint)constraintBox.SelectedItem).ToString();
        // Only soft constraints carry penalties; for any other constraint both boxes show 0.
        if (constraintBox.SelectedItem is SoftConstraint)
        {
          posPenaltyTextBox.Text = ((SoftConstraint)constraintBox.SelectedItem).PenaltyPos.ToString();
          negPenaltyTextBox.Text = ((SoftConstraint)constraintBox.SelectedItem).PenaltyNeg.ToString();
        }
        else
        {
          posPenaltyTextBox.Text = "0";
          negPenaltyTextBox.Text = "0";
        }
        // Only this branch redraws the editor.
        aLMEditor.Invalidate();
      }
      else if(aLMEditor.mode == ALMEditor.Mode.RowEdit)
      {
        // The row and column branches only sync the selection; no other fields are refreshed.
        rowBox.SelectedItem = aLMEditor.selectedRow;
      }
      else if(aLMEditor.mode == ALMEditor.Mode.ColumnEdit)
      { 
        columnBox.SelectedItem = aLMEditor.selectedColumn;
      }
    }

    /// <summary>
    /// Focuses and invalidates the first child of the parent whose after-last-colon name equals the
    /// chosen entry. Because of the break, if two children share a name, only the earlier one is
    /// reached. After a page's Enter handler has run, the parent's only child is the editor, so the
    /// search runs over that.
    /// </summary>
    private void nameBox_SelectedValueChanged(object sender, EventArgs e)
        {
            foreach (Control c in parent.Controls)
            {
                if (nameBox.SelectedItem is String)
                {
                    if (((String)nameBox.SelectedItem).Equals(c.ToString().Substring(c.ToString().LastIndexOf(":") + 1)))
                    {

                        c.Focus();
                        c.Invalidate();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing without a selected area. On "New Tab", AddXTab creates a tab, which becomes
        /// the area's left edge and is appended to leftBox only; the other three boxes are not
        /// updated here. Otherwise the chosen XTab is assigned. Invalidate redraws the editor and
        /// PerformLayout re-runs the parent's layout so the new edge takes effect.
        /// </summary>
        private void leftBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (aLMEditor.selectedArea == null)
                return;
            if (leftBox.SelectedItem.ToString().Equals("New Tab"))
            {
                aLMEditor.selectedArea.Left = aLMEngine.LayoutSpec.AddXTab();
                leftBox.Items.Add(aLMEditor.selectedArea.Left);
            }
            else
              aLMEditor.selectedArea.Left = (XTab)leftBox.SelectedItem;
            aLMEditor.Invalidate();
            parent.PerformLayout();
        }

        /// <summary>
        /// Mirrors the left-edge handler for the top edge, using AddYTab and YTab.
        /// </summary>
        private void topBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (aLMEditor.selectedArea == null)
                return;
            if (topBox.SelectedItem.ToString().Equals("New Tab"))
            {
                aLMEditor.selectedArea.Top = aLMEngine.LayoutSpec.AddYTab();
                topBox.Items.Add(aLMEditor.selectedArea.Top);
            }
            else
              aLMEditor.selectedArea.Top = (YTab)topBox.SelectedItem;
        
            aLMEditor.Invalidate();
            parent.PerformLayout();
        }

        /// <summary>
        /// Mirrors the left-edge handler for the right edge; a new tab is appended to rightBox
        /// only.
        /// </summary>
        private void rightBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (aLMEditor.selectedArea == null)
                return;
            if (rightBox.SelectedItem.ToString().Equals("New Tab"))
            {
                aLMEditor.selectedArea.Right = aLMEngine.LayoutSpec.AddXTab();
                rightBox.Items.Add(aLMEditor.selectedArea.Right);
            }
            else
                aLMEditor.selectedArea.Right = (XTab)rightBox.SelectedItem;
            aLMEditor.Invalidate();
            parent.PerformLayout();
        }

        /// <summary>
        /// Mirrors the top-edge handler for the bottom edge; a new tab is appended to bottomBox
        /// only.
        /// </summary>
        private void bottomBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (aLMEditor.selectedArea == null)
                return;
            if (bottomBox.SelectedItem.ToString().Equals("New Tab"))
            {
                aLMEditor.selectedArea.Bottom = aLMEngine.LayoutSpec.AddYTab();
                bottomBox.Items.Add(aLMEditor.selectedArea.Bottom);
            }
            else
                aLMEditor.selectedArea.Bottom = (YTab)bottomBox.SelectedItem;
            aLMEditor.Invalidate();
            parent.PerformLayout();
        }

        private void hAlignBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (aLMEditor.selectedArea == null)
                return;
            // The cast unboxes the enum value the constructor placed in the list.
            aLMEditor.selectedArea.HAlignment = (HorizontalAlignment)hAlignBox.SelectedItem;
            aLMEditor.Invalidate();
            parent.PerformLayout();
        }

        private void vAlignBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (aLMEditor.selectedArea == null)
                return;
            aLMEditor.selectedArea.VAlignment = (VerticalAlignment)vAlignBox.SelectedItem;
            aLMEditor.Invalidate();
            parent.PerformLayout();
        }


        /// <summary>
        /// Closing the window ends the engine's edit session.
        /// </summary>
        private void EditForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            aLMEngine.QuitEdit();
        }

        /// <summary>
        /// Removes every child from the parent, docks the editor to fill it in AreaEdit mode, and
        /// re-runs layout. The three other Enter handlers below repeat these steps and differ only
        /// in the mode they set.
        /// </summary>
        private void areaPage_Enter(object sender, EventArgs e)
        {
          parent.Controls.Clear();
          aLMEditor.mode = ALMEditor.Mode.AreaEdit;
          aLMEditor.Dock = DockStyle.Fill;
          aLMEditor.Size = parent.Size;
          parent.Controls.Add(aLMEditor);
          parent.PerformLayout();
        }

        private void constraintPage_Enter(object sender, EventArgs e)
        {
          parent.Controls.Clear();
          aLMEditor.mode = ALMEditor.Mode.ConstraintEdit;
          aLMEditor.Dock = DockStyle.Fill;
          aLMEditor.Size = parent.Size;
          parent.Controls.Add(aLMEditor);
          parent.PerformLayout();
        }

        private void rowPage_Enter(object sender, EventArgs e)
        {
          parent.Controls.Clear();
          aLMEditor.mode = ALMEditor.Mode.RowEdit;
          aLMEditor.Dock = DockStyle.Fill;
          aLMEditor.Size = parent.Size;
          parent.Controls.Add(aLMEditor);
          parent.PerformLayout();
        }

        private void columnPage_Enter(object sender, EventArgs e)
        {
          parent.Controls.Clear();
          aLMEditor.mode = ALMEditor.Mode.ColumnEdit;
          aLMEditor.Dock = DockStyle.Fill;
          aLMEditor.Size = parent.Size;
          parent.Controls.Add(aLMEditor);
          parent.PerformLayout();
        }

        /// <summary>
        /// For a soft constraint, the equation box shows the ToString text before the first ';'.
        /// For example, "a = 5; 2" would show "a = 5". If the text had no ';', IndexOf would return
        /// -1 and Substring would throw. Other constraints show their full text with both penalties
        /// at 0. The editor's selected tabs are then replaced by the constraint's variables and it
        /// is redrawn.
        /// </summary>
        private void constraintBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            String constr = constraintBox.SelectedItem.ToString();
            if (constraintBox.SelectedItem is SoftConstraint)
            {
                constEquationBox.Text = constr.Substring(0, constr.IndexOf(";"));
                posPenaltyTextBox.Text = ((SoftConstraint)constraintBox.SelectedItem).PenaltyPos.ToString();
                negPenaltyTextBox.Text = ((SoftConstraint)constraintBox.SelectedItem).PenaltyNeg.ToString();
            }
            else
            {
                constEquationBox.Text = constr;
                posPenaltyTextBox.Text = "0";
                negPenaltyTextBox.Text = "0";
            }
            aLMEditor.selectedTabs.Clear();
            foreach (Variable var in ((Constraint)constraintBox.SelectedItem).Vars)
            {
                aLMEditor.selectedTabs.Add(var);
            }
            aLMEditor.Invalidate();
        }

        /// <summary>
        /// Writes only when there is a selected area, the text parses as an int, the value differs
        /// from the current width, and the area does not size itself automatically. The height is
        /// kept: typing "120" over a width of 100 gives Size(120, old height). Text such as "12a"
        /// fails to parse and changes nothing.
        /// </summary>
        private void prefWidthBox_TextChanged(object sender, EventArgs e)
        {
            int width;
            if (aLMEditor.selectedArea != null && int.TryParse(prefWidthBox.Text, out width) && aLMEditor.selectedArea.PrefContentSize.Width != width &&
                !aLMEditor.selectedArea.AutoPrefContentSize)
                aLMEditor.selectedArea.PrefContentSize = new Size(width, aLMEditor.selectedArea.PrefContentSize.Height);
        }

        /// <summary>
        /// Same rules as the width box, replacing only the height.
        /// </summary>
        private void prefHeightBox_TextChanged(object sender, EventArgs e)
        {
            int height;
            if (aLMEditor.selectedArea != null && int.TryParse(prefHeightBox.Text, out height) && aLMEditor.selectedArea.PrefContentSize.Height != height &&
                 !aLMEditor.selectedArea.AutoPrefContentSize)
                aLMEditor.selectedArea.PrefContentSize = new Size(aLMEditor.selectedArea.PrefContentSize.Width, height);
        }

        /// <summary>
        /// Writes only for a selected area, a parseable int and a changed value, then redraws and
        /// re-runs layout. The inequality test means refilling the box with the current margin
        /// triggers no layout pass. The three margin handlers below follow the same pattern.
        /// </summary>
        private void leftMarBox_TextChanged(object sender, EventArgs e)
        {
            int margin;
            if (aLMEditor.selectedArea != null && int.TryParse(leftMarBox.Text, out margin) && aLMEditor.selectedArea.LeftMargin != margin)
            {
                aLMEditor.selectedArea.LeftMargin = margin;
                aLMEditor.Invalidate();
                this.parent.PerformLayout();
            }
        }

        private void topMarBox_TextChanged(object sender, EventArgs e)
        {
            int margin;
            if (aLMEditor.selectedArea != null && int.TryParse(topMarBox.Text, out margin) && aLMEditor.selectedArea.TopMargin != margin)
            {
                aLMEditor.selectedArea.TopMargin = margin;
                aLMEditor.Invalidate();
                this.parent.PerformLayout();
            }
        }

        private void rightMarBox_TextChanged(object sender, EventArgs e)
        {
            int margin;
            if (aLMEditor.selectedArea != null && int.TryParse(rightMarBox.Text, out margin) && aLMEditor.selectedArea.RightMargin != margin)
            {
                aLMEditor.selectedArea.RightMargin = margin;
                aLMEditor.Invalidate();
                this.parent.PerformLayout();
            }
        }

        private void bottomMarBox_TextChanged(object sender, EventArgs e)
        {
            int margin;
            if (aLMEditor.selectedArea != null && int.TryParse(bottomMarBox.Text, out margin) && aLMEditor.selectedArea.BottomMargin != margin)
            {
                aLMEditor.selectedArea.BottomMargin = margin;
                aLMEditor.Invalidate();
                this.parent.PerformLayout();
            }
        }

        /// <summary>
        /// Copies the checkbox state to the editor's showXTab flag, re-runs the parent's layout,
        /// then redraws the editor.
        /// </summary>
        private void showXTabBox_CheckedChanged(object sender, EventArgs e)
        {
          if (showXTabBox.Checked)
            aLMEditor.showXTab = true;
          else
            aLMEditor.showXTab = false;
          parent.PerformLayout();
          aLMEditor.Invalidate();
        }

        /// <summary>
        /// Same as the X checkbox, for showYTab.
        /// </summary>
        private void showYTabBox_CheckedChanged(object sender, EventArgs e)
        {
          if (showYTabBox.Checked)
            aLMEditor.showYTab = true;
          else
            aLMEditor.showYTab = false;
          parent.PerformLayout();
          aLMEditor.Invalidate();
        }

        /// <summary>
        /// On the "New" marker, AddRow creates a row, which is selected and appended to the list.
        /// Any other entry is cast to Row.
        /// </summary>
        private void rowBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
          if (rowBox.SelectedItem.ToString().Equals("New"))
          {
            aLMEditor.selectedRow = aLMEngine.LayoutSpec.AddRow();
            rowBox.Items.Add(aLMEditor.selectedRow);
          }
          else
            aLMEditor.selectedRow = (Row)rowBox.SelectedItem;
          aLMEditor.Invalidate();
          parent.PerformLayout();
        }

        /// <summary>
        /// Any chosen entry is cast to Column directly, since the column list holds no marker.
        /// </summary>
        private void columnBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
          aLMEditor.selectedColumn = (Column)columnBox.SelectedItem;
          aLMEditor.Invalidate();
          parent.PerformLayout();
        }
    }
}
