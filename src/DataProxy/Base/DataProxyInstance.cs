namespace DataProxy.Base
{
    /// <summary>
    /// The one holder of the game's data proxies.
    /// </summary>
    public class DataProxyInstance
    {
        private static DataProxyInstance instance;

        public RoleDataProxy roleDataProxy = new RoleDataProxy();

        public static DataProxyInstance GetInstance()
        {
            return instance ?? (instance = new DataProxyInstance());
        }
    }
}
