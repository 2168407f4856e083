// Stand-in for CADImport.Protection, the library's licence registration.
namespace CADImport
{
    public static class Protection
    {
        /// <summary>
        /// The stand-in accepts no key: the library stays unregistered whatever is passed.
        /// </summary>
        public static void Register(string name, string email, string key, bool isCommercial)
        {
        }

        public static void Register(string name, string email, string key)
        {
            Register(name, email, key, false);
        }
    }
}
