/*
 * Provides a top-most find dialog that collects a keyword, case and whole-word options, a target
 * column and a direction, and passes them to subscribers in a FindEventArgs instead of searching
 * itself. Callers register callbacks with SetFindEvent and SetCloseEvent. Each of those sets a
 * flag that the button handlers check before raising the event, so a Find click before
 * registration does nothing, and Close still closes the form. Load fills the column list from
 * LanguageData and keeps the find buttons disabled until the keyword box holds text. Every handler
 * catches its exceptions and writes them to ExceptionLog instead of letting them reach the message
 * loop.
 */
using System;
using System.Windows.Forms;
using CatLanguage.LanguageEvent;
using LorbeBex.LanguageData;
using LorbeBex.ExceptionLog;

namespace CatLanguage.FindForm
{
    public partial class FindForm : Form
    {
        /// <summary>
        /// True while the options group is expanded, which matches the designer's initial layout
        /// with the group visible and the "◀" arrow; btn_EllipsisOptions_Click flips it.
        /// </summary>
        bool b_offOptions;
        /// <summary>
        /// Guards the findHandler invocation: raising an event with no subscribers would
        /// dereference null, and the catch would only log that.
        /// </summary>
        bool b_onFindEvent;
        bool b_onCloseEvent;
        private event FindEventHandler findHandler;
        private event CloseEventHandler closeHandler;

        public FindForm()
        {
            InitializeComponent();

            // Starts true because the designer shows the options group, so the first toggle click
            // collapses it.
            this.b_offOptions = true;
            this.b_onFindEvent = false;
            this.b_onCloseEvent = false;
        }

        private void FindForm_Load(object sender, EventArgs e)
        {//FindForm Load

            try
            {
                // Both find buttons stay disabled until txt_Keyword_TextChanged sees non-empty
                // text, so a search never starts from an empty keyword.
                this.btn_FindBackward.Enabled = false;
                this.btn_FindForward.Enabled = false;
                // Column1 goes in first and is preselected, and then ColumnCount more entries are
                // appended by index. Selecting index 0 keeps SelectedItem non-null, which the find
                // handlers rely on when they call ToString.
                this.cmb_Column2.Items.Add(LanguageData.Instance.Column1);
                this.cmb_Column2.SelectedIndex = 0;

                for (int i = 0; i < LanguageData.Instance.ColumnCount; i++)
                {
                    string item = LanguageData.Instance.ColumnAtIndex(i);
                    this.cmb_Column2.Items.Add(item);
                }//end loop


                this.tip_ToolTip.SetToolTip(this.txt_Keyword, " 찾을 텍스트를 여기에 입력합니다. ");
                this.tip_ToolTip.SetToolTip(this.info_Options, " 옵션을 펼치거나 숨깁니다. ");
                this.tip_ToolTip.SetToolTip(this.chk_MatchCase, " 대/소문자 구분을 설정합니다. ");
                this.tip_ToolTip.SetToolTip(this.chk_MatchWholeWord, "완전 일치 단어만 검색");
                this.tip_ToolTip.SetToolTip(this.btn_FindBackward, " 키워드의 위쪽방향으로 검색합니다. ");
                this.tip_ToolTip.SetToolTip(this.chk_MatchWholeWord, " 완전 일치 단어만 검색/바꾸기를 설정합니다. ");
                this.tip_ToolTip.SetToolTip(this.cmb_Column2, " 검색을 수행할 열을 선택합니다. ");
                this.tip_ToolTip.SetToolTip(this.btn_Cancel, " 검색/바꾸기 창을 닫습니다. ");
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("FindForm_Load METHOD FAILURE", ex);
            }
        }

        public void SetFindEvent(FindEventHandler findEvent)
        {//SetFindEvent METHOD

            try
            {
                this.b_onFindEvent = true;
                // Each call adds another subscriber, so calling this twice makes every Find click
                // invoke both callbacks, in the order they were added.
                this.findHandler += new FindEventHandler(findEvent.Invoke);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SetFindEvent METHOD FAILURE", ex);
            }
        }//END SetFindEvent METHOD

        private void btn_FindForward_Click(object sender, EventArgs e)
        {//btn_FindForward_Click

            try
            {
                // Without a registered callback the click is silently ignored.
                if (this.b_onFindEvent)
                {

                    // The checkbox states are read even while the options group is collapsed, so
                    // hidden options still shape the search.
                    bool caseMatch;

                    if (this.chk_MatchCase.Checked)
                        caseMatch = true;
                    else
                        caseMatch = false;

                    bool wholeMatch;
                    if (this.chk_MatchWholeWord.Checked)
                        wholeMatch = true;
                    else
                        wholeMatch = false;

                    // True marks a forward search; btn_FindBackward_Click builds the same
                    // arguments with false.
                    bool direction = true;
                    // The column travels as the displayed text of the selected item, not its
                    // index, so the receiver must match it against LanguageData column names.
                    string column = this.cmb_Column2.SelectedItem.ToString();
                    string keyword = this.txt_Keyword.Text;

                    //실제 검색/바꾸기 이벤트 연결부분 코드입니다.
                    this.findHandler(this, new FindEventArgs(caseMatch, wholeMatch, direction, column, keyword));
                }
            }
            catch (Exception ex)
            {
                // Any exception thrown inside a subscriber's handler also lands here, so the user
                // sees no error dialog.
                ExceptionLog.Instance.Write("btn_FindForward_Click METHOD FAILURE", ex);
            }
        }//end btn_FindForward_Click

        private void btn_FindBackward_Click(object sender, EventArgs e)
        {//btn_FindBackward_Click

            try
            {
                if (this.b_onFindEvent)
                {
                    bool caseMatch;
                    if (this.chk_MatchCase.Checked)
                        caseMatch = true;
                    else
                        caseMatch = false;

                    bool wholeMatch;
                    if (this.chk_MatchWholeWord.Checked)
                        wholeMatch = true;
                    else
                        wholeMatch = false;

                    // False marks a backward search; everything else matches
                    // btn_FindForward_Click.
                    bool direction = false;
                    string column = this.cmb_Column2.SelectedItem.ToString();
                    string keyword = this.txt_Keyword.Text;

                    //실제 검색/바꾸기 이벤트 연결부분 코드입니다.
                    this.findHandler(this, new FindEventArgs(caseMatch, wholeMatch, direction, column, keyword));
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("btn_FindBackward_Click METHOD FAILURE", ex);
            }
        }//end btn_FindBackward_Click

        private void txt_Keyword_TextChanged(object sender, EventArgs e)
        {//txt_Keyword_TextChanged

            try
            {
                // Keeps the Load-time rule: the find buttons are enabled exactly when the keyword
                // box is non-empty. The designer caps the text at 50 characters.
                if (string.IsNullOrEmpty(this.txt_Keyword.Text))
                {
                    this.btn_FindBackward.Enabled = false;
                    this.btn_FindForward.Enabled = false;
                }
                else
                {
                    this.btn_FindBackward.Enabled = true;
                    this.btn_FindForward.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("txt_Keyword_TextChanged METHOD FAILURE", ex);
            }
        }// end txt_Keyword_TextChanged

        private void btn_EllipsisOptions_Click(object sender, EventArgs e)
        {//btn_EllipsisOptions_Click

            try
            {
                // The two branches mirror each other. Collapsing shrinks the form from 214 to 134
                // pixels high, hides and disables the options group, and shows info_Options in its
                // place.
                if (this.b_offOptions)
                {//옵션을 보이지 않게 하고
                    this.Size = new System.Drawing.Size(428, 134);
                    this.group_Options.Enabled = false;
                    this.group_Options.Visible = false;
                    this.info_Options.Visible = true;
                    this.btn_EllipsisOptions.Text = "▶";
                    this.b_offOptions = false;
                }
                else
                {
                    this.Size = new System.Drawing.Size(428, 214);
                    this.group_Options.Enabled = true;
                    this.group_Options.Visible = true;
                    this.info_Options.Visible = false;
                    this.btn_EllipsisOptions.Text = "◀";
                    this.b_offOptions = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("btn_EllipsisOptions_Click METHOD FAILURE", ex);
            }
        }//END btn_EllipsisOptions_Click

        public void SetCloseEvent(CloseEventHandler closeEvent)
        {//SetCloseEvent METHOD

            try
            {
                this.b_onCloseEvent = true;
                // Like SetFindEvent, repeated calls stack subscribers, and each one runs when the
                // Close button is pressed.
                this.closeHandler += new CloseEventHandler(closeEvent.Invoke);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SetCloseEvent METHOD FAILURE", ex);
            }
        }//END SetCloseEvent METHOD

        private void btn_Cancel_Click(object sender, EventArgs e)
        {//btn_Cancel_Click
            try
            {
                // Subscribers are notified before the form closes. If a subscriber throws,
                // execution jumps to the catch and Close is not reached.
                if (this.b_onCloseEvent)
                {
                    this.closeHandler(this, new EventArgs());
                }

                this.Close();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("btn_Cancel_Click METHOD FAILURE", ex);
            }
        }//END btn_Cancel_Click
    }
}
