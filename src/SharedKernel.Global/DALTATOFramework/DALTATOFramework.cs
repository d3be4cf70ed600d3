/*
 * Holds shared framework options, here the create and modify fill modes.
 */
namespace SharedKernel.Global.DALTATOFramework
{
    public static class DALTATOFramework
    {
        public enum FillOptions
        {
            OnCreate,
            OnModify
        }
    }
}
