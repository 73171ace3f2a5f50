// Stand-in for TalkingData's TDGAAccount: the player's analytics account, logged when its type is
// set.
using UnityEngine;

public class TDGAAccount
{
    readonly string accountId;

    TDGAAccount(string accountId)
    {
        this.accountId = accountId;
    }

    public static TDGAAccount SetAccount(string accountId)
    {
        return new TDGAAccount(accountId);
    }

    public void SetAccountType(AccountType type)
    {
        Debug.Log("TalkingData: account " + accountId + " (" + type + ")");
    }
}
