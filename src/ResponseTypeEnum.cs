namespace CalriVo
{
    /// <summary>
    /// The sign-in reply: a code to trade for a token, or the token itself. Sent as response_type by its name.
    /// </summary>
    public enum ResponseTypeEnum
    {
        code,
        token
    }
}
