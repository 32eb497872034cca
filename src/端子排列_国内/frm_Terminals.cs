/*
 * Lets the user sort a panel's terminal strips into an unplaced list and left, right and cross
 * placement lists, then save the layout. On load the form reads the current project and its GUI
 * language, binds the panel list, and preselects the panel that matches the selected page or,
 * failing that, the first opened page. Choosing a panel builds a Panel object that owns all the
 * lists. Add, remove, reset and refresh change that object and then rebind every list box through
 * RefreshALLShow. The move buttons instead pass the list box and its height label straight to
 * MoveTs. Height labels turn red above a limit, and owner drawing shows flagged terminals in red.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Eplan.EplApi.DataModel;
using Eplan.EplApi.HEServices;
using Eplan.EplApi.DataModel.EObjects;
using Eplan.EplApi.EServices;
using Eplan.EplApi.Base;

namespace Eplan.EplAddin.Addin1.端子排列_国内
{

	public partial class frm_Terminals : Form
	{
		/// <summary>
		/// Set in Load and passed to every Panel built later, so Load must run before any panel is
		/// chosen.
		/// </summary>
		private Project SltPrj;

		/// <summary>
		/// Static, so all instances share it; it is rebuilt on each Load as "L_" plus the project's
		/// GUI language setting, and Enum.Parse throws if that name is not a member.
		/// </summary>
		public static ISOCode.Language DisplayedLanguage;
		public CurrentProject ProjectStruct;
		/// <summary>
		/// Null until a panel is chosen; replacing it, on a panel change or refresh, drops any
		/// placements not yet saved.
		/// </summary>
		private Panel SltPanel;

		public frm_Terminals()
		{
			InitializeComponent();
		}


		private void frm_Terminals_Load(object sender, EventArgs e)
		{
			Page CurrentPage;
			SelectionSet Selection = new SelectionSet();
			SltPrj = Selection.GetCurrentProject(true);
			DisplayedLanguage = (ISOCode.Language)System.Enum.Parse(typeof(ISOCode.Language), "L_" + SltPrj.Settings.GetExpandedStringSetting("TRANSLATEGUI.VAR_LANGUAGE", 0));   //语言

			ProjectStruct = new CurrentProject(SltPrj);

			// Any exception while creating or loading the article is swallowed so the form still
			// opens.
			try
			{
				Article article = new Article();
				article.Create(SltPrj, "PXC.KLM-A", "1");
				bool LoadSucess = article.LoadFromMasterdata();
			}
			catch (Exception)
			{ }

			// Binding a non-empty list can fire SelectedIndexChanged, which builds a panel for the
			// first entry before the page-based preselection below runs.
			CB_PanelList.DataSource = ProjectStruct.PanelStructLst;
			CB_PanelList.DisplayMember = "Description";
			var sltpanel = ProjectStruct.PanelStructLst;

			// Selected pages win over opened pages; with neither, the method returns and keeps
			// whatever selection the binding made.
			if (Selection.GetSelectedPages().Count() > 0)
			{
				CurrentPage = Selection.GetSelectedPages()[0];
			}
			else if (Selection.OpenedPages.Count() > 0)
			{
				CurrentPage = Selection.OpenedPages[0];
			}
			else
			{
				return;
			}

			// Only the first entry decides whether to match by functional assignment or by plant,
			// and First throws on an empty panel list.
			if (ProjectStruct.PanelStructLst.First().Functionalassignment != null)
			{
				sltpanel = sltpanel.Where(i => i.Functionalassignment == CurrentPage.Properties.DESIGNATION_FULLFUNCTIONALASSIGNMENT_WITHPREFIX).ToList();
			}
			else if(ProjectStruct.PanelStructLst.First().Plant != null)
			{
				sltpanel = sltpanel.Where(i => i.Plant == CurrentPage.Properties.DESIGNATION_FULLPLANT_WITHPREFIX).ToList();
			}

			// Only a single match is preselected, so zero or several matches leave the current
			// choice; IndexOf maps the filtered object back to its position in the bound list.
			if (sltpanel.Count() == 1)
			{
				CB_PanelList.SelectedIndex = ProjectStruct.PanelStructLst.IndexOf(sltpanel.First());
			}

		}

		//刷新选中面板的所有显示值
		private void RefreshALLShow()
		{
			// Setting DataSource to null first forces a real rebind when the same list instance is
			// assigned again after in-place edits; ClearSelected then drops the default first-item
			// selection.
			lb_NotPlacedTerminalstrip.DataSource = null;
			lb_NotPlacedTerminalstrip.DataSource = SltPanel.NotPlacedTerminals.Terminals;
			lb_NotPlacedTerminalstrip.DisplayMember = "NameAndNum";
			lb_NotPlacedTerminalstrip.ClearSelected();

			lb_RightTerminalstrip.DataSource = null;
			lb_RightTerminalstrip.DataSource = SltPanel.RightTerminals.Terminals;
			lb_RightTerminalstrip.DisplayMember = "NameAndNum";
			lb_RightTerminalstrip.ClearSelected();

			lb_LeftTerminalstrip.DataSource = null;
			lb_LeftTerminalstrip.DataSource = SltPanel.LeftTerminals.Terminals;
			lb_LeftTerminalstrip.DisplayMember = "NameAndNum";
			lb_LeftTerminalstrip.ClearSelected();

			lb_CrossTerminalstrip1.DataSource = null;
			lb_CrossTerminalstrip1.DataSource = SltPanel.CrossTerminals1.Terminals;
			lb_CrossTerminalstrip1.DisplayMember = "NameAndNum";
			lb_CrossTerminalstrip1.ClearSelected();

			// Heights are shown rounded to whole numbers; setting Text fires the TextChanged
			// handlers that recolor the labels.
			lbl_LeftHeigh.Text = SltPanel.LeftTerminals.TerminalsHeigh.ToString("f0");
			lbl_RightHeigh.Text = SltPanel.RightTerminals.TerminalsHeigh.ToString("f0");
			lbl_CrossHeigh1.Text = SltPanel.CrossTerminals1.TerminalsHeigh.ToString("f0");
		}

		private void CB_PanelList_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox cb = (ComboBox)sender;
			PanelStruct SltPanelStruct = (PanelStruct)cb.SelectedItem;
			// A new Panel is built only when the description changes, so reselecting the same
			// panel keeps unsaved placements.
			if (SltPanel == null || SltPanelStruct.Description != SltPanel.PanelName.Description)
			{
				SltPanel = new Panel(SltPrj, SltPanelStruct);
				RefreshALLShow();
			}
		}

		private void btn_LeftAdd_Click(object sender, EventArgs e)
		{
			// Only Ts items are taken from the multi-selection, and the same list is removed from
			// the unplaced group and added to the left group.
			var tss = lb_NotPlacedTerminalstrip.SelectedItems.OfType<Ts>().ToList();

			SltPanel.NotPlacedTerminals.RemoveTs(tss);
			SltPanel.LeftTerminals.AddTs(tss);
			RefreshALLShow();
		}

		private void btn_RightAdd_Click(object sender, EventArgs e)
		{
			var tss = lb_NotPlacedTerminalstrip.SelectedItems.OfType<Ts>().ToList();

			SltPanel.NotPlacedTerminals.RemoveTs(tss);
			SltPanel.RightTerminals.AddTs(tss);
			RefreshALLShow();
		}

		private void btn_CrossAdd_Click(object sender, EventArgs e)
		{
			var tss = lb_NotPlacedTerminalstrip.SelectedItems.OfType<Ts>().ToList();
			SltPanel.CrossTerminals1.AddTs(tss);
			SltPanel.NotPlacedTerminals.RemoveTs(tss);

			RefreshALLShow();
		}

		private void btn_LeftRemove_Click(object sender, EventArgs e)
		{
			var tss = lb_LeftTerminalstrip.SelectedItems.OfType<Ts>().ToList();

			SltPanel.LeftTerminals.RemoveTs(tss);
			SltPanel.NotPlacedTerminals.AddTs(tss);
			RefreshALLShow();
		}

		private void btn_RightRemove_Click(object sender, EventArgs e)
		{
			var tss = lb_RightTerminalstrip.SelectedItems.OfType<Ts>().ToList();

			SltPanel.RightTerminals.RemoveTs(tss);
			SltPanel.NotPlacedTerminals.AddTs(tss);
			RefreshALLShow();
		}

		private void btn_CrossRemove_Click(object sender, EventArgs e)
		{
			var tss = lb_CrossTerminalstrip1.SelectedItems.OfType<Ts>().ToList();

			SltPanel.CrossTerminals1.RemoveTs(tss);
			SltPanel.NotPlacedTerminals.AddTs(tss);
			RefreshALLShow();
		}

		private void btn_LeftMoveUp_Click(object sender, EventArgs e)
		{
			// No RefreshALLShow here; MoveTs gets the list box and label so it can reorder and
			// update the height itself.
			SltPanel.LeftTerminals.MoveTs(lb_LeftTerminalstrip, lbl_LeftHeigh, true);
		}

		private void btn_LeftMoveDown_Click(object sender, EventArgs e)
		{
			SltPanel.LeftTerminals.MoveTs(lb_LeftTerminalstrip, lbl_LeftHeigh, false);
		}

		private void btn_RightMoveUp_Click(object sender, EventArgs e)
		{
			SltPanel.RightTerminals.MoveTs(lb_RightTerminalstrip, lbl_RightHeigh, true);
		}

		private void btn_RightMoveDown_Click(object sender, EventArgs e)
		{
			SltPanel.RightTerminals.MoveTs(lb_RightTerminalstrip, lbl_RightHeigh, false);
		}

		private void btn_CrossMoveUp_Click(object sender, EventArgs e)
		{
			SltPanel.CrossTerminals1.MoveTs(lb_CrossTerminalstrip1, lbl_CrossHeigh1, true);
		}

		private void btn_CrossMoveDown_Click(object sender, EventArgs e)
		{
			SltPanel.CrossTerminals1.MoveTs(lb_CrossTerminalstrip1, lbl_CrossHeigh1, false);
		}

		private void btn_Refresh_Click(object sender, EventArgs e)
		{
			// The default button is No, so pressing Enter keeps the current placements; Yes
			// rebuilds the panel from the selected struct.
			DialogResult result = MessageBox.Show("是否放弃未保存的放置，重新读取端子数据！", "刷新提醒", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
			if (result == DialogResult.Yes)
			{
				SltPanel = new Panel(SltPrj, ProjectStruct.PanelStructLst[CB_PanelList.SelectedIndex]);
				RefreshALLShow();
			}
		}

		private void btn_Reset_Click(object sender, EventArgs e)
		{
			DialogResult result = MessageBox.Show("是否取消全部端子布置！", "提醒", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
			if (result == DialogResult.Yes)
			{
				// Each group is copied into the unplaced list before it is emptied, because after
				// removal there would be nothing left to add; CrossTerminals2 to 4 are reset too,
				// though no list box shows them.
				SltPanel.NotPlacedTerminals.AddTs(SltPanel.LeftTerminals.Terminals);
				SltPanel.LeftTerminals.RemoveTs(SltPanel.LeftTerminals.Terminals);
				SltPanel.NotPlacedTerminals.AddTs(SltPanel.RightTerminals.Terminals);
				SltPanel.RightTerminals.RemoveTs(SltPanel.RightTerminals.Terminals);
				SltPanel.NotPlacedTerminals.AddTs(SltPanel.CrossTerminals1.Terminals);
				SltPanel.CrossTerminals1.RemoveTs(SltPanel.CrossTerminals1.Terminals);
				SltPanel.NotPlacedTerminals.AddTs(SltPanel.CrossTerminals2.Terminals);
				SltPanel.CrossTerminals2.RemoveTs(SltPanel.CrossTerminals2.Terminals);
				SltPanel.NotPlacedTerminals.AddTs(SltPanel.CrossTerminals3.Terminals);
				SltPanel.CrossTerminals3.RemoveTs(SltPanel.CrossTerminals3.Terminals);
				SltPanel.NotPlacedTerminals.AddTs(SltPanel.CrossTerminals4.Terminals);
				SltPanel.CrossTerminals4.RemoveTs(SltPanel.CrossTerminals4.Terminals);

				RefreshALLShow();
			}
		}

		private void btn_Save_Click(object sender, EventArgs e)
		{
			// All saving and placing is done by the panel; the form's lists are not refreshed
			// afterwards.
			SltPanel.SaveAndPlace();
		}

		//放置端子区域过高时显式高亮显示。
		private void lbl_TextChanged(object sender, EventArgs e)
		{
			try
			{
				Label lbl = (Label)sender;
				// Example: "1800" turns red and "1750" stays black; empty or non-numeric text
				// throws in Parse, which is ignored, so the color stays unchanged.
				if (double.Parse(lbl.Text) > 1750)
					lbl.ForeColor = System.Drawing.Color.Red;
				else
					lbl.ForeColor = System.Drawing.Color.Black;
			}
			catch (Exception)
			{				}
		}

		//横排端子放置过多时显式高亮显示。
		private void lblCross_TextChanged(object sender, EventArgs e)
		{
			try
			{
				Label lbl = (Label)sender;
				// Same rule as lbl_TextChanged but with a limit of 450, used only for the cross
				// strip's label.
				if (double.Parse(lbl.Text) > 450)
					lbl.ForeColor = System.Drawing.Color.Red;
				else
					lbl.ForeColor = System.Drawing.Color.Black;
			}
			catch (Exception)
			{ }
		}

		//重装列表项的显示方式，目的为根据端子是否占号列表不同显示方式
		void lb_Terminalstrip_DrawItem(object sender, DrawItemEventArgs e)
		{
			// Assumes the DataSource is the List<Ts> that RefreshALLShow binds; the count and
			// index checks skip draws for positions the list no longer holds.
			ListBox lb = (ListBox)sender;
			List<Ts> tss = (List<Ts>)lb.DataSource;
			if (tss.Count>0 && tss.Count>e.Index)
			{
				if (e.Index < 0) return;
				// Terminals with IsNotUseParts set get red text; the background is light blue when
				// selected and white otherwise.
				bool isUsed = tss[e.Index].IsNotUseParts;

				System.Drawing.Graphics g = e.Graphics;
				System.Drawing.Rectangle rect = e.Bounds;

				System.Drawing.Color ListColor = System.Drawing.Color.Black;

				if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				{
					g.DrawRectangle(System.Drawing.Pens.LightBlue, rect.Left, rect.Top, rect.Width, rect.Height);
					System.Drawing.Rectangle rect1 = new System.Drawing.Rectangle(rect.Left, rect.Top, rect.Width, rect.Height);
					g.FillRectangle(System.Drawing.Brushes.LightBlue, rect1);
				}
				else
				{
					g.DrawRectangle(System.Drawing.Pens.White, rect.Left, rect.Top, rect.Width, rect.Height);
					System.Drawing.Rectangle rect1 = new System.Drawing.Rectangle(rect.Left, rect.Top, rect.Width, rect.Height);
					g.FillRectangle(System.Drawing.Brushes.White, rect1);
				}

				if (isUsed)
					ListColor = System.Drawing.Color.Red;
				e.Graphics.DrawString(tss[e.Index].NameAndNum, e.Font, new System.Drawing.SolidBrush(ListColor), e.Bounds);


			}
		}

	}
}
