/// <summary>
/// Holds string constants that other code passes wherever a leaderboard or achievement identifier
/// is needed. Neither class has methods or mutable state, so nothing depends on call order.
/// </summary>
public static class GPGSIds {
    public const string leaderboard_gold_ranking = "YOUR_LEADERBOARD_ID_GOLD_RANKING";
    public const string achievement_e1 = "YOUR_ACHIEVEMENT_ID_E1";
    public const string achievement_e2 = "YOUR_ACHIEVEMENT_ID_E2";
    public const string achievement_e3 = "YOUR_ACHIEVEMENT_ID_E3";
    public const string achievement_e4 = "YOUR_ACHIEVEMENT_ID_E4";
    public const string achievement_e5 = "YOUR_ACHIEVEMENT_ID_E5";
}

/// <summary>
/// A second set of identifier constants. As const fields, their values are copied into calling code
/// when it is compiled, so an edit here reaches callers only after they are rebuilt.
/// </summary>
public static class GoFish {
    public const string achievement_3 = "YOUR_ACHIEVEMENT_ID_3";
    public const string achievement_4 = "YOUR_ACHIEVEMENT_ID_4";
    public const string achievement_5 = "YOUR_ACHIEVEMENT_ID_5";
    public const string achievement_6 = "YOUR_ACHIEVEMENT_ID_6";
    public const string achievement_7 = "YOUR_ACHIEVEMENT_ID_7";
    public const string achievement_8 = "YOUR_ACHIEVEMENT_ID_8";
    public const string achievement_9 = "YOUR_ACHIEVEMENT_ID_9";
    public const string achievement_a_1 = "YOUR_ACHIEVEMENT_ID_A_1";
    public const string achievement_a_2 = "YOUR_ACHIEVEMENT_ID_A_2";
    /// <summary>
    /// This name differs from achievement_5 only by a doubled underscore, but it is a separate
    /// constant with its own value.
    /// </summary>
    public const string achievement__5 = "YOUR_ACHIEVEMENT_ID__5";
    public const string achievement_10 = "YOUR_ACHIEVEMENT_ID_10";
    public const string achievement_11 = "YOUR_ACHIEVEMENT_ID_11";
    public const string achievement_12 = "YOUR_ACHIEVEMENT_ID_12";
    public const string achievement__2 = "YOUR_ACHIEVEMENT_ID__2";
    public const string achievement__3 = "YOUR_ACHIEVEMENT_ID__3";
    public const string achievement__4 = "YOUR_ACHIEVEMENT_ID__4";
    public const string achievement_ = "YOUR_ACHIEVEMENT_ID_";
    public const string achievement_s_2 = "YOUR_ACHIEVEMENT_ID_S_2";
    /// <summary>
    /// Holds the same string as GPGSIds.leaderboard_gold_ranking, so either name refers to the same
    /// leaderboard.
    /// </summary>
    public const string leaderboard__ = "YOUR_LEADERBOARD_ID_GOLD_RANKING";
    public const string achievement_s_1 = "YOUR_ACHIEVEMENT_ID_S_1";
    public const string achievement_1 = "YOUR_ACHIEVEMENT_ID_1";
    public const string achievement_2 = "YOUR_ACHIEVEMENT_ID_2";
}
