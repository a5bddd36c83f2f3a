/// <summary>
/// Static validators for the security-center forms. Each check stops at the first broken rule,
/// shows a localized error popup through UIPopsMgr and returns false; it returns true only when
/// every rule passes, so callers just return on false.
/// </summary>
public class SafeUtils {
    public static bool CheckPhone(string phone) {
        bool ret = true;
        if (string.IsNullOrEmpty(phone)) {
            ret = false;
        }
        else if (phone.Length != 11) {
            ret = false;
        }
        else if (phone[0] == '0') {
            ret = false;
        }
        if (!ret) {
            UIPopsMgr.Instance().CreateNormalPop("TEXT_ERRO_PHONE");
        }
        return ret;
    }

    public static bool CheckCode(UIInput code) {
        if (string.IsNullOrEmpty(code.value)) {
            UIPopsMgr.Instance().CreateNormalPop("TEXT_SAFECENTERCODE_14");
            return false;
        }
        return true;
    }

    public static bool CheckPwd(string curPwd,UIInput oldPwdInput, UIInput newPwdInput, UIInput newPwdCheckInput) {
        if (oldPwdInput != null && string.IsNullOrEmpty(oldPwdInput.value)) {
            UIPopsMgr.Instance().CreateNormalPop("CecurityCenter05");
            return false;
        }
        // The old password must match only when an old-password input is given and curPwd is
        // non-empty. The tourist form passes null and an empty string, which skips both
        // old-password checks.
        if (oldPwdInput != null && oldPwdInput.value != curPwd && !string.IsNullOrEmpty(curPwd)) {
            UIPopsMgr.Instance().CreateNormalPop("CecurityCenter08");
            return false;
        }

        // A false from AccountMgr.CheckPassWord ends the check here, and this method shows no
        // popup of its own for it.
        if (!AccountMgr.CheckPassWord(newPwdInput.value, true)) {
            return false;
        }
        // The new password may equal the current one only when no current password is known.
        if (!string.IsNullOrEmpty(curPwd) && newPwdInput.value == curPwd) {
            UIPopsMgr.Instance().CreateNormalPop("CecurityCenter20");
            return false;
        }
        if (newPwdInput.value != newPwdCheckInput.value) {
            UIPopsMgr.Instance().CreateNormalPop("CecurityCenter13");
            return false;
        }

        return true;
    }
}
