namespace CatLanguage.FindForm
{
    partial class FindForm
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region ***** Windows Form Designer generated code *****
        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label8 = new System.Windows.Forms.Label();
            this.txt_Keyword = new System.Windows.Forms.TextBox();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_FindForward = new System.Windows.Forms.Button();
            this.group_Options = new System.Windows.Forms.GroupBox();
            this.cmb_Column2 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chk_MatchWholeWord = new System.Windows.Forms.CheckBox();
            this.chk_MatchCase = new System.Windows.Forms.CheckBox();
            this.btn_FindBackward = new System.Windows.Forms.Button();
            this.btn_EllipsisOptions = new System.Windows.Forms.Button();
            this.info_Options = new System.Windows.Forms.Label();
            this.tip_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.group_Options.SuspendLayout();
            this.SuspendLayout();
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("굴림", 7.25F);
            this.label8.Location = new System.Drawing.Point(10, 6);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(63, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "찾을 텍스트:";
            // 
            // txt_Keyword
            // 
            this.txt_Keyword.Location = new System.Drawing.Point(10, 23);
            this.txt_Keyword.MaxLength = 50;
            this.txt_Keyword.Name = "txt_Keyword";
            this.txt_Keyword.Size = new System.Drawing.Size(400, 20);
            this.txt_Keyword.TabIndex = 1;
            this.txt_Keyword.TextChanged += new System.EventHandler(this.txt_Keyword_TextChanged);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_Cancel.Location = new System.Drawing.Point(304, 159);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(106, 23);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "닫기";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_FindForward
            // 
            this.btn_FindForward.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_FindForward.Location = new System.Drawing.Point(132, 159);
            this.btn_FindForward.Name = "btn_FindForward";
            this.btn_FindForward.Size = new System.Drawing.Size(106, 23);
            this.btn_FindForward.TabIndex = 3;
            this.btn_FindForward.Text = "다음 찾기";
            this.btn_FindForward.UseVisualStyleBackColor = true;
            this.btn_FindForward.Click += new System.EventHandler(this.btn_FindForward_Click);
            // 
            // group_Options
            // 
            this.group_Options.Controls.Add(this.cmb_Column2);
            this.group_Options.Controls.Add(this.label1);
            this.group_Options.Controls.Add(this.chk_MatchWholeWord);
            this.group_Options.Controls.Add(this.chk_MatchCase);
            this.group_Options.Font = new System.Drawing.Font("굴림", 7.25F);
            this.group_Options.Location = new System.Drawing.Point(13, 52);
            this.group_Options.Name = "group_Options";
            this.group_Options.Size = new System.Drawing.Size(396, 97);
            this.group_Options.TabIndex = 4;
            this.group_Options.TabStop = false;
            this.group_Options.Text = "옵션";
            // 
            // cmb_Column2
            // 
            this.cmb_Column2.Font = new System.Drawing.Font("굴림", 8.25F);
            this.cmb_Column2.FormattingEnabled = true;
            this.cmb_Column2.Location = new System.Drawing.Point(154, 62);
            this.cmb_Column2.Name = "cmb_Column2";
            this.cmb_Column2.Size = new System.Drawing.Size(228, 21);
            this.cmb_Column2.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("굴림", 8.25F);
            this.label1.Location = new System.Drawing.Point(15, 70);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "검색열:";
            // 
            // chk_MatchWholeWord
            // 
            this.chk_MatchWholeWord.AutoSize = true;
            this.chk_MatchWholeWord.Font = new System.Drawing.Font("굴림", 8.25F);
            this.chk_MatchWholeWord.Location = new System.Drawing.Point(15, 46);
            this.chk_MatchWholeWord.Name = "chk_MatchWholeWord";
            this.chk_MatchWholeWord.Size = new System.Drawing.Size(119, 17);
            this.chk_MatchWholeWord.TabIndex = 1;
            this.chk_MatchWholeWord.Text = "완전 일치 단어만 검색";
            this.chk_MatchWholeWord.UseVisualStyleBackColor = true;
            // 
            // chk_MatchCase
            // 
            this.chk_MatchCase.AutoSize = true;
            this.chk_MatchCase.Font = new System.Drawing.Font("굴림", 8.25F);
            this.chk_MatchCase.Location = new System.Drawing.Point(15, 23);
            this.chk_MatchCase.Name = "chk_MatchCase";
            this.chk_MatchCase.Size = new System.Drawing.Size(83, 17);
            this.chk_MatchCase.TabIndex = 0;
            this.chk_MatchCase.Text = "대/소문자 구분";
            this.chk_MatchCase.UseVisualStyleBackColor = true;
            // 
            // btn_FindBackward
            // 
            this.btn_FindBackward.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_FindBackward.Location = new System.Drawing.Point(12, 159);
            this.btn_FindBackward.Name = "btn_FindBackward";
            this.btn_FindBackward.Size = new System.Drawing.Size(106, 23);
            this.btn_FindBackward.TabIndex = 5;
            this.btn_FindBackward.Text = "이전 찾기";
            this.btn_FindBackward.UseVisualStyleBackColor = true;
            this.btn_FindBackward.Click += new System.EventHandler(this.btn_FindBackward_Click);
            // 
            // btn_EllipsisOptions
            // 
            this.btn_EllipsisOptions.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_EllipsisOptions.Location = new System.Drawing.Point(8, 48);
            this.btn_EllipsisOptions.Name = "btn_EllipsisOptions";
            this.btn_EllipsisOptions.Size = new System.Drawing.Size(20, 20);
            this.btn_EllipsisOptions.TabIndex = 4;
            this.btn_EllipsisOptions.Text = "◀";
            this.btn_EllipsisOptions.UseVisualStyleBackColor = true;
            this.btn_EllipsisOptions.Click += new System.EventHandler(this.btn_EllipsisOptions_Click);
            // 
            // info_Options
            // 
            this.info_Options.AutoSize = true;
            this.info_Options.Font = new System.Drawing.Font("굴림", 7.25F);
            this.info_Options.Location = new System.Drawing.Point(19, 52);
            this.info_Options.Name = "info_Options";
            this.info_Options.Size = new System.Drawing.Size(106, 13);
            this.info_Options.TabIndex = 6;
            this.info_Options.Text = "옵션";
            this.info_Options.Visible = false;
            // 
            // FindForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.MintCream;
            this.ClientSize = new System.Drawing.Size(422, 190);
            this.ControlBox = false;
            this.Controls.Add(this.btn_EllipsisOptions);
            this.Controls.Add(this.info_Options);
            this.Controls.Add(this.btn_FindBackward);
            this.Controls.Add(this.btn_FindForward);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.group_Options);
            this.Controls.Add(this.txt_Keyword);
            this.Controls.Add(this.label8);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "찾기 / 바꾸기";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FindForm_Load);
            this.group_Options.ResumeLayout(false);
            this.group_Options.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txt_Keyword;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_FindForward;
        private System.Windows.Forms.GroupBox group_Options;
        private System.Windows.Forms.CheckBox chk_MatchWholeWord;
        private System.Windows.Forms.CheckBox chk_MatchCase;
        private System.Windows.Forms.Button btn_FindBackward;
        private System.Windows.Forms.ComboBox cmb_Column2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btn_EllipsisOptions;
        private System.Windows.Forms.Label info_Options;
        private System.Windows.Forms.ToolTip tip_ToolTip;
    }
}
