namespace CalriVo
{
    /// <summary>
    /// How GetAccessToken asks for a token. Sent as grant_type by its name.
    /// </summary>
    public enum GrantTypeEnum
    {
        authorization_code,
        client_credentials
    }
}
