// Stand-in for the runtime that loads the screen: the client of its run service, which only logs
// the name that it is handed.
namespace Kernel.AppClient
{
    public static class RunServiceClientHelper
    {
        public static void RunServiceClient(string name)
        {
            PHIFunctionLibrary.Libs.SVApplications.Output("RunServiceClient: " + name);
        }
    }
}
