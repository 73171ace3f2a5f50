// Stand-in for TalkingData's AccountType: only the value the game uses.
public enum AccountType { ANONYMOUS }
