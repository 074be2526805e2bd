/*
 * Validates the text fields of the server properties dialog, reports the first field that fails,
 * and returns true only when none fail. The checks run in groups along one else-if chain: blank
 * checks for the call manager and connection fields, digit checks through Common.IsNumeric,
 * inclusive range checks through int.Parse, a duplicate-name lookup when the server name was
 * edited, and last a blank-and-digit pair for each service's signaling port. On a failure the
 * method brings the field's page forward through tcServer and, where the page is nested, through
 * tcCM or tcGeneral, then focuses the field and shows one warning. The method writes no field
 * values itself; it reads the form's text boxes and m_oServerNode and changes only the selected
 * tabs and focus.
 */
using System.Windows.Forms;
using XPTable.Models;
using XPTable.Editors;
using XPTable.Sorting;
using weltedex.comm;

namespace weltedex.ui.device.prop
{
	public partial class ServerPropertiesFrm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Checks every entered value in a fixed order and stops at the first failure, so the user
        /// sees only one warning at a time. Order matters: each field is checked for emptiness,
        /// then for digits only, and only then parsed for its range, so int.Parse below never
        /// receives empty text for the fields checked earlier. Returns true only when every branch
        /// is passed.
        /// </summary>
        private bool isValidate()
        {
            // Because this is one else-if chain, a later check runs only when all earlier ones
            // passed; moving a range check above the empty and numeric checks for the same field
            // would let int.Parse throw on blank text.
            if (tbInterDigitTimout.Text.Length == 0)
            {
                // Each failing branch opens the outer tab first and then the inner tab, so the
                // field is visible before it takes focus; focusing a control on a hidden page
                // would not bring it into view.
                tcServer.SelectedTab = tpCm;
                // tpOptions is the inner page for the digit-collection fields. The branches for
                // inter digit, initial digit, second inter digit, number of digit and max recent
                // call count all select it.
                tcCM.SelectedTab = tpOptions;
                tbInterDigitTimout.Focus();
                // The message box is owned by this form, so it stays on top of the dialog and
                // focus comes back to the field when it closes.
                MessageBox.Show(this, "Please enter to inter digit timeout value.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Each return false leaves the chain at once. A second blank field lower down,
                // such as tbRetryCount, is reported only on a later call, after this one has been
                // filled.
                return false;
            }
            else if (tbInitialDigitTimeout.Text.Length == 0)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpOptions;
                tbInitialDigitTimeout.Focus();
                MessageBox.Show(this, "Please enter to initial digit timeout.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (tbInviteExpireTimeout.Text.Length == 0)
            {
                tcServer.SelectedTab = tpCm;
                // tpSip is the inner page shared by invite expire, minimum session expire,
                // register expire, retry count and retry timeout. Every branch for those fields
                // selects it, whatever kind of check failed.
                tcCM.SelectedTab = tpSip;
                tbInviteExpireTimeout.Focus();
                MessageBox.Show(this, "Please enter to invite expire timeout.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (tbMinimumSessionExpire.Text.Length == 0)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSip;
                tbMinimumSessionExpire.Focus();
                MessageBox.Show(this, "Please enter to minimum session expire.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (tbRegisterExpireTimeout.Text.Length == 0)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSip;
                tbRegisterExpireTimeout.Focus();
                MessageBox.Show(this, "Please enter to register expire timeout.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (tbRetryCount.Text.Length == 0)
            {
                // Because of the else-if order, a blank SIP retry count is reported before any
                // blank SSCP field, even though both sit on the call manager tab.
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSip;
                tbRetryCount.Focus();
                MessageBox.Show(this, "Please enter to retry count.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (tbRetryTimeout.Text.Length == 0)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSip;
                tbRetryTimeout.Focus();
                MessageBox.Show(this, "Please enter to retry timeout.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (tbSscpKeepAliveTimeout.Text.Length == 0)
            {
                tcServer.SelectedTab = tpCm;
                // tpSscp holds keepalive timeout, retry count, retry timeout, packet size and
                // tbSscpPort. Its retry fields are separate from the SIP ones and have their own
                // ranges further down.
                tcCM.SelectedTab = tpSscp;
                tbSscpKeepAliveTimeout.Focus();
                MessageBox.Show(this, "Please enter to sscp keepalive timeout.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (tbSscpRetryCount.Text.Length == 0)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSscp;
                tbSscpRetryCount.Focus();
                MessageBox.Show(this, "Please enter to sscp retry count.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (tbSscpRetryTimeout.Text.Length == 0)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSscp;
                tbSscpRetryTimeout.Focus();
                MessageBox.Show(this, "Please enter to sscp retry timeout.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (tbSscpPacketSize.Text.Length == 0)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSscp;
                tbSscpPacketSize.Focus();
                MessageBox.Show(this, "Please enter to sscp packet size.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (tbFtpCtrlPort.Text.Length == 0)
            {
                // The FTP port and user ID are on the Connection page inside the General tab, so
                // this branch moves tcGeneral instead of tcCM.
                tcServer.SelectedTab = tpGeneral;
                tcGeneral.SelectedTab = tpConnection;
                tbFtpCtrlPort.Focus();
                MessageBox.Show(this, "Please enter to FTP port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (tbUserId.Text.Length == 0)
            {
                // tbUserId gets only this length test and no later check. Any non-blank text
                // passes, including a single space, because Length counts whitespace characters.
                tcServer.SelectedTab = tpGeneral;
                tcGeneral.SelectedTab = tpConnection;
                tbUserId.Focus();
                MessageBox.Show(this, "Please enter to user ID.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (tbRetryCount.Text.Length == 0)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSip;
                tbRetryCount.Focus();
                MessageBox.Show(this, "Please enter to retry count value.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (tbRetryTimeout.Text.Length == 0)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSip;
                tbRetryTimeout.Focus();
                MessageBox.Show(this, "Please enter to retry timeout value.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (tbMaxRecentCallCount.Text.Length == 0)
            {
                // tbMaxRecentCallCount must be non-blank here and must pass the digit check
                // further down, but no range check follows for it, so this method does not limit
                // its size.
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpOptions;
                tbMaxRecentCallCount.Focus();
                MessageBox.Show(this, "Please enter to max recent call count.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if(tbSscpPort.Text.Length == 0)
            {
                // tbSscpPort, like tbFtpCtrlPort, gets a blank check and a digit check but no
                // range check. Its warning text calls it the signaling port, while the field sits
                // on the SSCP page.
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSscp;
                tbSscpPort.Focus();
                MessageBox.Show(this, "Please enter to signaling port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbFtpCtrlPort.Text) == false)
            {
                // The digit checks start here, and Common.IsNumeric decides what counts as
                // numeric. A false result brings the field's page forward, focuses the field and
                // warns, in the same pattern as the blank checks.
                tcServer.SelectedTab = tpGeneral;
                tcGeneral.SelectedTab = tpConnection;
                tbFtpCtrlPort.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a FTP port!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbInitialDigitTimeout.Text) == false)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpOptions;
                tbInitialDigitTimeout.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a initial digit timeout value!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbInterDigitTimout.Text) == false)
            {
                // This group does not follow the field order of the blank group: initial digit
                // timeout is digit-checked before inter digit timeout. Which warning appears first
                // therefore depends on which group fails.
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpOptions;
                tbInterDigitTimout.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a inter digit timeout value!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbSecondInterDigitTimeout.Text) == false)
            {
                // tbSecondInterDigitTimeout and tbNumberOfDigit have no blank check above. For
                // these two fields, the digit test through Common.IsNumeric is the only screening
                // before int.Parse reads their text in the range group.
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpOptions;
                tbSecondInterDigitTimeout.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a second inter digit timeout value!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbNumberOfDigit.Text) == false)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpOptions;
                tbNumberOfDigit.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a number of digit value!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbRetryCount.Text) == false)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSip;
                tbRetryCount.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a retry count value!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbRetryTimeout.Text) == false)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSip;
                tbRetryTimeout.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a retry timeout value!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbInviteExpireTimeout.Text) == false)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSip;
                tbInviteExpireTimeout.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a invite expire timeout value!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbMaxRecentCallCount.Text) == false)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpOptions;
                tbMaxRecentCallCount.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a max recent call count!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbMinimumSessionExpire.Text) == false)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSip;
                tbMinimumSessionExpire.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a minimum session expire.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbRegisterExpireTimeout.Text) == false)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSip;
                tbRegisterExpireTimeout.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a register expire timeout.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbRetryCount.Text) == false)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSip;
                tbRetryCount.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a retry count.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbRetryTimeout.Text) == false)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSip;
                tbRetryTimeout.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a retry timeout.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbSscpKeepAliveTimeout.Text) == false)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSscp;
                tbSscpKeepAliveTimeout.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a sscp keepalive timeout.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbSscpRetryCount.Text) == false)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSscp;
                tbSscpRetryCount.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a sscp retry count.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbSscpRetryTimeout.Text) == false)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSscp;
                tbSscpRetryTimeout.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a sscp retry timeout.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbSscpPacketSize.Text) == false)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSscp;
                tbSscpPacketSize.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a sscp packet size.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbSscpPort.Text) == false)
            {
                // tbSscpPort is the last field given a digit check before the range group. The
                // service ports on later tabs are checked only after the name lookup.
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSscp;
                tbSscpPort.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a sscp signaling port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }            
            else if (int.Parse(tbInterDigitTimout.Text) < 1000 || int.Parse(tbInterDigitTimout.Text) > 100000)
            {
                // The range checks start here, and every bound is inclusive. For inter digit
                // timeout, 1000 and 100000 pass, while 999 fails the < 1000 test and 100001 fails
                // the > 100000 test. Each condition can parse the text twice, and the ||
                // short-circuit skips the second parse when the lower bound already fails.
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpOptions;
                tbInterDigitTimout.Focus();
                MessageBox.Show(this, "Invalid inter.digit.timeout limit!(1000~100000ms allowed)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (int.Parse(tbSecondInterDigitTimeout.Text) < 1000 || int.Parse(tbSecondInterDigitTimeout.Text) > 100000)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpOptions;
                // Second inter digit timeout uses the same 1000 to 100000 ms window as the inter
                // digit and initial digit timeouts. A value such as 500 is rejected here even
                // though it passed the digit check.
                tbSecondInterDigitTimeout.Focus();
                MessageBox.Show(this, "Invalid second.inter.digit.timeout limit!(1000~100000ms allowed)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (int.Parse(tbNumberOfDigit.Text) < 1 || int.Parse(tbNumberOfDigit.Text) > 100)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpOptions;
                // Number of digit is a count, not a time. A value of 0 fails the < 1 test, and 100
                // is the largest value accepted.
                tbNumberOfDigit.Focus();
                MessageBox.Show(this, "Invalid number of digit limit!(1~100 allowed)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (int.Parse(tbInitialDigitTimeout.Text) < 1000 || int.Parse(tbInitialDigitTimeout.Text) > 100000)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpOptions;
                tbInitialDigitTimeout.Focus();
                MessageBox.Show(this, "Invalid initial.digit.timeout limit!(1000~100000ms allowed)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (int.Parse(tbRetryCount.Text) < 1 || int.Parse(tbRetryCount.Text) > 10)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSip;
                // tbRetryCount was confirmed non-blank and numeric earlier, so its text here is
                // digit text. For example, "11" parses to 11, fails the > 10 test, and the SIP
                // page comes forward.
                tbRetryCount.Focus();
                MessageBox.Show(this, "Invalid retry.count limit!(1~10 allowed)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (int.Parse(tbRetryTimeout.Text) < 100 || int.Parse(tbRetryTimeout.Text) > 4000)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSip;
                // The SIP retry timeout window is 100 to 4000 ms, much narrower than the SSCP
                // retry timeout's 1000 to 1000000 ms further down. A value of 50 fails and 4000
                // passes.
                tbRetryTimeout.Focus();
                MessageBox.Show(this, "Invalid retry.timeout limit!(100~4000ms allowed)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (int.Parse(tbInviteExpireTimeout.Text) < 5 || int.Parse(tbInviteExpireTimeout.Text) > 600)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSip;
                // The units change here. The invite, register, session and keepalive limits are in
                // seconds, as the messages state, while the digit and retry timeouts above are in
                // milliseconds. Invite expire accepts 5 to 600.
                tbInviteExpireTimeout.Focus();
                MessageBox.Show(this, "Invalid invite.expire.timeout limit!(5~600 second allowed)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (int.Parse(tbRegisterExpireTimeout.Text) < 0 || int.Parse(tbRegisterExpireTimeout.Text) > 86400)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSip;
                // Zero is accepted for register expire because the lower test is < 0. Minimum
                // session expire below rejects anything under 30, and both fields share the upper
                // limit of 86400.
                tbRegisterExpireTimeout.Focus();
                MessageBox.Show(this, "Invalid register expire timeout limit!(0-86400 second allowed)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (int.Parse(tbMinimumSessionExpire.Text) < 30 || int.Parse(tbMinimumSessionExpire.Text) > 86400)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSip;
                tbMinimumSessionExpire.Focus();
                MessageBox.Show(this, "Invalid minimum session expire limit!(30-86400 second allowed)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (int.Parse(tbSscpKeepAliveTimeout.Text) < 10 || int.Parse(tbSscpKeepAliveTimeout.Text) > 86400)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSscp;
                // The keepalive check accepts 10 through 86400 seconds, so 9 fails and 86400
                // passes.
                tbSscpKeepAliveTimeout.Focus();
                MessageBox.Show(this, "Invalid keepalive timeout limit!(10-86400 second allowed)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (int.Parse(tbSscpRetryCount.Text) < 1 || int.Parse(tbSscpRetryCount.Text) > 10)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSscp;
                // The SSCP retry count uses the same 1 to 10 window as the SIP retry count. It is
                // checked separately because the two are different fields on different pages.
                tbSscpRetryCount.Focus();
                MessageBox.Show(this, "Invalid sscp retry count limit!(1-10 allowed)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (int.Parse(tbSscpRetryTimeout.Text) < 1000 || int.Parse(tbSscpRetryTimeout.Text) > 1000000)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSscp;
                // The SSCP retry timeout accepts 1000 through 1000000 msec: 999 is rejected and
                // 1000 is accepted.
                tbSscpRetryTimeout.Focus();
                MessageBox.Show(this, "Invalid sscp retry timeout limit!(1000-1000000 msec allowed)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (int.Parse(tbSscpPacketSize.Text) < 800 || int.Parse(tbSscpPacketSize.Text) > 1472)
            {
                tcServer.SelectedTab = tpCm;
                tcCM.SelectedTab = tpSscp;
                // For packet size, 800 and 1472 both pass and 1473 fails the > 1472 test. This is
                // the last range check, so once it passes the name lookup comes next.
                tbSscpPacketSize.Focus();
                MessageBox.Show(this, "Invalid sscp packet size limit!(800-1472 allowed)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (tbServerName.isChanged() && Common.IsDuplicateName(((DServer)m_oServerNode.DS).Ldap, Common.PATH_DEVICES, "cn", tbServerName.Text))
            { 
                // Only the outer General tab is selected here, because the name field has no inner
                // tab to open. The message is shown before Focus is called, which is the reverse
                // of the other branches.
                tcServer.SelectedTab = tpGeneral;
                // The && short-circuit runs Common.IsDuplicateName only when
                // tbServerName.isChanged() returns true, so an unedited name never triggers the
                // lookup. The lookup receives the Ldap member of m_oServerNode.DS cast to DServer,
                // Common.PATH_DEVICES, the attribute name "cn" and the typed name. The cast throws
                // if DS holds some other non-null type. Because this check follows all the range
                // checks, the name is examined only after the numeric fields are valid.
                MessageBox.Show(this, "Already exist same name '" + tbServerName.Text + "'.", "Warning",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Focus is set only after the message box closes here, so the name field receives
                // focus once the user dismisses the warning.
                tbServerName.Focus();
                return false;
            }
            else if (tbMcuSignalingPort.Text.Length == 0)
            {
                // Each service has its own top-level tab with no inner tab control, so setting one
                // SelectedTab is enough to make the field visible.
                tcServer.SelectedTab = tpMcu;
                // From here on, each service signaling port gets a blank check and then a digit
                // check, in that order, so Common.IsNumeric never sees empty text for these
                // fields. None of them gets a range check.
                tbMcuSignalingPort.Focus();
                MessageBox.Show(this, "Please enter to MCU signaling port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbMcuSignalingPort.Text) == false)
            {
                tcServer.SelectedTab = tpMcu;
                tbMcuSignalingPort.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a MCU signaling port!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (tbPsSignalingPort.Text.Length == 0)
            {
                tcServer.SelectedTab = tpPresence;
                // Each service's pair of checks comes after the previous service's pair. A blank
                // Presence port is therefore reported only when the MCU port has already passed
                // both of its checks.
                tbPsSignalingPort.Focus();
                MessageBox.Show(this, "Please enter to Presence signaling port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbPsSignalingPort.Text) == false)
            {
                tcServer.SelectedTab = tpPresence;
                tbPsSignalingPort.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a Presence signaling port!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (tbMediaSignalingPort.Text.Length == 0)
            {
                tcServer.SelectedTab = tpMedia;
                // The port text is not trimmed before the length test, so text made only of spaces
                // counts as entered and is left for Common.IsNumeric to judge.
                tbMediaSignalingPort.Focus();
                MessageBox.Show(this, "Please enter to Media signaling port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbMediaSignalingPort.Text) == false)
            {
                tcServer.SelectedTab = tpMedia;
                tbMediaSignalingPort.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a Media signaling port!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (tbUmsSignalingPort.Text.Length == 0)
            {
                tcServer.SelectedTab = tpUms;
                // A failure in the UMS pair means every call manager, general, name, MCU, Presence
                // and Media check has already passed.
                tbUmsSignalingPort.Focus();
                MessageBox.Show(this, "Please enter to UMS signaling port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbUmsSignalingPort.Text) == false)
            {
                tcServer.SelectedTab = tpUms;
                tbUmsSignalingPort.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a UMS signaling port!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (tbRtpProxySignalingPort.Text.Length == 0)
            {
                tcServer.SelectedTab = tpRtpProxy;
                // For RTP Proxy, as for the other services, no int.Parse runs on the port.
                // Whatever Common.IsNumeric admits is the only limit this method places on the
                // value.
                tbRtpProxySignalingPort.Focus();
                MessageBox.Show(this, "Please enter to RTP Proxy signaling port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbRtpProxySignalingPort.Text) == false)
            {
                tcServer.SelectedTab = tpRtpProxy;
                tbRtpProxySignalingPort.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a RTP Proxy signaling port!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (tbRecordingSigPort.Text.Length == 0)
            {
                tcServer.SelectedTab = tpRecording;
                // The recording page, like the other service pages, is brought forward through
                // tcServer alone before the field takes focus.
                tbRecordingSigPort.Focus();
                MessageBox.Show(this, "Please enter to recording signaling port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbRecordingSigPort.Text) == false)
            {
                tcServer.SelectedTab = tpRecording;
                tbRecordingSigPort.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a recording signaling port!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (tbIvrSigPort.Text.Length == 0)
            {
                tcServer.SelectedTab = tpIvr;
                // The IVR pair follows Recording and is reached only when the recording port text
                // is non-blank and numeric.
                tbIvrSigPort.Focus();
                MessageBox.Show(this, "Please enter to IVR signaling port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbIvrSigPort.Text) == false)
            {
                tcServer.SelectedTab = tpIvr;
                tbIvrSigPort.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a IVR signaling port!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (tbTransSigPort.Text.Length == 0)
            {
                tcServer.SelectedTab = tpTranscoding;
                // Transcoding is the last pair in the chain, so its blank warning can appear only
                // after every other field in the method has passed.
                tbTransSigPort.Focus();
                MessageBox.Show(this, "Please enter to Transcoding signaling port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (Common.IsNumeric(tbTransSigPort.Text) == false)
            {
                tcServer.SelectedTab = tpTranscoding;
                tbTransSigPort.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a Transcoding signaling port!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // When the Transcoding port passes its digit check, control falls to the final
                // else. A new field must be added as another else-if before that else, or it will
                // never be checked.
                return false;
            }
            else            
                return true;
        }
	}
}
