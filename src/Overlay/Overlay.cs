// The older bottom bar's overlay; ButtonListController imports the namespace, which holds nothing
// now.
namespace Overlay
{
}
