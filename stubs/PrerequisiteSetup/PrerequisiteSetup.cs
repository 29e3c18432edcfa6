// Stand-in for the prerequisite setup that the update server serves and DrareRix runs before the
// product's installer: it prints its command line and ends with success.
namespace Stubs
{
    public static class PrerequisiteSetup
    {
        public static int Main(string[] args)
        {
            System.Console.WriteLine("PrerequisiteSetup " + string.Join(" ", args));
            return 0;
        }
    }
}
