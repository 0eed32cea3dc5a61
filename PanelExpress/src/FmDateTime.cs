/*
 * A modal dialog that edits a date and time held in a caller-supplied unmanaged block of six Int16
 * values. The constructor builds the controls, then reads the block into a month calendar (date)
 * and an up-down time picker (time). OK writes the calendar selection and the picker's hour,
 * minute and second back into the same block. Cancel closes without touching the block.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

namespace PanelExpress
{
	/// <summary>
	/// 实现日期时间选择器
	/// </summary>
	public class FmDateTime : PEVistaStyleForm
	{
		public FmDateTime(IntPtr dt)
		{
			InitializeComponent();
			ChangeLanguage();
			LayoutComponent();
			ResetDrawRegion();
			ResetBackgroundBrush();

			//关闭对不同线程之间访问的安全检查
			Control.CheckForIllegalCrossThreadCalls = false;

			// The pointer must be stored before InitDateTime runs, and InitDateTime must follow
			// InitializeComponent because it fills controls created there.
			_DateTime = dt;
			InitDateTime();
		}

		/// <summary>
		/// 重写基类的ChangeLanguage()函数
		/// </summary>
		public override void ChangeLanguage()
		{
			base.ChangeLanguage();
		}


		private void InitDateTime()
		{
			if (_DateTime != IntPtr.Zero) {

				//属性值的次序必须与Field的SetControlData()函数中定义的一致
				int nOffset = 0;

				// The block holds six consecutive Int16 values: year at byte 0, month 2, day 4,
				// hour 6, minute 8, second 10, so 12 bytes in all. This read order must match the
				// write order in _btnOk_Click.
				short slYear = Marshal.ReadInt16(_DateTime, nOffset);
				nOffset += Marshal.SizeOf(typeof(Int16));
				short slMonth = Marshal.ReadInt16(_DateTime, nOffset);
				nOffset += Marshal.SizeOf(typeof(Int16));
				short slDay = Marshal.ReadInt16(_DateTime, nOffset);
				nOffset += Marshal.SizeOf(typeof(Int16));

				// A year, month or day out of range makes this constructor throw
				// ArgumentOutOfRangeException.
				DateTime dtDate = new DateTime(slYear, slMonth, slDay);
				// TodayDate only moves the calendar's notion of today; the designer turns off the
				// circle that would mark it.
				_mcDate.TodayDate = dtDate;
				// The calendar selects the given date too, which OK writes back unless changed.
				_mcDate.SetDate(dtDate);


				short slHour = Marshal.ReadInt16(_DateTime, nOffset);
				nOffset += Marshal.SizeOf(typeof(Int16));
				short slMinute = Marshal.ReadInt16(_DateTime, nOffset);
				nOffset += Marshal.SizeOf(typeof(Int16));
				short slSecond = Marshal.ReadInt16(_DateTime, nOffset);
				nOffset += Marshal.SizeOf(typeof(Int16));

				// The picker shows only the time, but its value still carries the date read above.
				DateTime dtTime = new DateTime(slYear, slMonth, slDay, slHour, slMinute, slSecond);
				_dtpTime.Value = dtTime;

			} else {
				// With no shared block, both controls start at today's date, midnight.
				_mcDate.TodayDate = DateTime.Today;
				// No SetDate call here, so the selection OK reads is whatever the calendar starts
				// with.
				_dtpTime.Value = DateTime.Today;
			}
		}


		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void _btnOk_Click(object sender, EventArgs e)
		{
			// The date comes from the calendar selection and the hour, minute and second from the
			// time spinner.
			DateTime dtDate = _mcDate.SelectionStart;
			// This value also carries a date, but only its hour, minute and second are written.
			DateTime dtTime = _dtpTime.Value;

			// With no shared block the dialog still returns OK but writes nothing.
			if (_DateTime != IntPtr.Zero) {
				//属性值的次序必须与Field的SetControlData()函数中定义的一致
				int nOffset = 0;

				// Year is at most 9999 and the other parts are smaller, so each Int16 cast keeps
				// its value.
				Marshal.WriteInt16(_DateTime, nOffset, (Int16)dtDate.Year);
				nOffset += Marshal.SizeOf(typeof(Int16));
				Marshal.WriteInt16(_DateTime, nOffset, (Int16)dtDate.Month);
				nOffset += Marshal.SizeOf(typeof(Int16));
				Marshal.WriteInt16(_DateTime, nOffset, (Int16)dtDate.Day);
				nOffset += Marshal.SizeOf(typeof(Int16));

				Marshal.WriteInt16(_DateTime, nOffset, (Int16)dtTime.Hour);
				nOffset += Marshal.SizeOf(typeof(Int16));
				Marshal.WriteInt16(_DateTime, nOffset, (Int16)dtTime.Minute);
				nOffset += Marshal.SizeOf(typeof(Int16));
				// The offset is not advanced after the last value, so exactly 12 bytes are
				// written.
				Marshal.WriteInt16(_DateTime, nOffset, (Int16)dtTime.Second);
			}

			// The designer also gives this button DialogResult.OK, so the result is OK either way.
			DialogResult = DialogResult.OK;
			this.Close();
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) components.Dispose();
			}

			base.Dispose(disposing);
		}


		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FmDateTime));
			this._mcDate = new System.Windows.Forms.MonthCalendar();
			this._dtpTime = new System.Windows.Forms.DateTimePicker();
			this._btnOk = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this._MainFrame.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._picbIcon)).BeginInit();
			this.SuspendLayout();
			//
			// _notifyIconMain
			//
			resources.ApplyResources(this._notifyIconMain, "_notifyIconMain");
			this._notifyIconMain.Icon = null;
			//
			// _MainFrame
			//
			this._MainFrame.AccessibleDescription = null;
			this._MainFrame.AccessibleName = null;
			resources.ApplyResources(this._MainFrame, "_MainFrame");
			this._MainFrame.BackgroundImage = null;
			this._MainFrame.Controls.Add(this._btnCancel);
			this._MainFrame.Controls.Add(this._btnOk);
			this._MainFrame.Controls.Add(this._dtpTime);
			this._MainFrame.Controls.Add(this._mcDate);
			this._MainFrame.Font = null;
			//
			// _picbIcon
			//
			this._picbIcon.AccessibleDescription = null;
			this._picbIcon.AccessibleName = null;
			resources.ApplyResources(this._picbIcon, "_picbIcon");
			this._picbIcon.BackgroundImage = null;
			this._picbIcon.Font = null;
			this._picbIcon.ImageLocation = null;
			//
			// _lblWndTitle
			//
			this._lblWndTitle.AccessibleDescription = null;
			this._lblWndTitle.AccessibleName = null;
			resources.ApplyResources(this._lblWndTitle, "_lblWndTitle");
			//
			// _TitleBar
			//
			this._TitleBar.AccessibleDescription = null;
			this._TitleBar.AccessibleName = null;
			resources.ApplyResources(this._TitleBar, "_TitleBar");
			this._TitleBar.BackgroundImage = null;
			this._TitleBar.Font = null;
			//
			// _mcDate
			//
			this._mcDate.AccessibleDescription = null;
			this._mcDate.AccessibleName = null;
			resources.ApplyResources(this._mcDate, "_mcDate");
			this._mcDate.BackgroundImage = null;
			this._mcDate.Font = null;
			this._mcDate.Name = "_mcDate";
			this._mcDate.ShowTodayCircle = false;
			//
			// _dtpTime
			//
			this._dtpTime.AccessibleDescription = null;
			this._dtpTime.AccessibleName = null;
			resources.ApplyResources(this._dtpTime, "_dtpTime");
			this._dtpTime.BackgroundImage = null;
			this._dtpTime.CalendarFont = null;
			this._dtpTime.Font = null;
			this._dtpTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this._dtpTime.Name = "_dtpTime";
			this._dtpTime.ShowUpDown = true;
			//
			// _btnOk
			//
			this._btnOk.AccessibleDescription = null;
			this._btnOk.AccessibleName = null;
			resources.ApplyResources(this._btnOk, "_btnOk");
			this._btnOk.BackgroundImage = null;
			this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOk.Font = null;
			this._btnOk.Name = "_btnOk";
			this._btnOk.UseVisualStyleBackColor = true;
			this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
			//
			// _btnCancel
			//
			this._btnCancel.AccessibleDescription = null;
			this._btnCancel.AccessibleName = null;
			resources.ApplyResources(this._btnCancel, "_btnCancel");
			this._btnCancel.BackgroundImage = null;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Font = null;
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			//
			// FmDateTime
			//
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.DodgerBlue;
			this.Name = "FmDateTime";
			this._MainFrame.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._picbIcon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// The form never allocates or frees this block; the caller must keep at least 12 writable
		/// bytes alive until the dialog closes.
		/// </summary>
		private IntPtr _DateTime;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MonthCalendar _mcDate;
		private System.Windows.Forms.DateTimePicker _dtpTime;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOk;
	}
}
