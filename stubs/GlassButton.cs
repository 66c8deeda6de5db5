// Stand-in for the outside Glass.GlassButton control, which no package registry here serves.
// The form uses only Button's own members, so this is a plain Button.
namespace Glass
{
	public class GlassButton : System.Windows.Forms.Button
	{
	}
}
