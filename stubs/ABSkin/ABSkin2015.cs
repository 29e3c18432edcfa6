// Stand-in for the ABSkin_2015 skin assembly: DrareRix only names this type to hand its assembly to
// SkinManager.Default.RegisterAssembly.
namespace DevExpress.UserSkins
{
    public class ABSkin2015
    {
    }
}
