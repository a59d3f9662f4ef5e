namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// ReadCacheOrNetwork is 0, so it is the default value.
    /// </summary>
    public enum DataSource
    {
        ReadCacheOrNetwork = 0,  // prefer cache over network for a data source
        ReadNetworkOnly = 1,     // only read from remote sources, dont use the disk cache


    }
}
