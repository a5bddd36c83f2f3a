/// <summary>
/// Holds one remembered login: account name, password, account type, bound phone and a play-time
/// counter, all settable. ToString prints every field except the password, which it replaces with
/// asterisks.
/// </summary>
public class AccountInfo
{
    public AccountInfo(string account, string password, EN_ACCOUNT_TYPE type, string PhoneNum = "", int authenTime = 0)
    {
        Account = account;
        Password = password;
        AccountType = type;
        BindPhone = PhoneNum;
        AuthenTime = authenTime;
    }

    public EN_ACCOUNT_TYPE AccountType { get; set; }
    public string Account { get; set; }
    public int AuthenTime { get; set; }
    public string Password { get; set; }

    public string BindPhone { get; set; }

    public override string ToString()
    {
        return "Account:" + Account + " Password:******" + " BindPhone:" + BindPhone + " AccountType:" + AccountType;
    }
}
