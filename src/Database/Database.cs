// The older gift inbox's database code; ButtonListController imports these namespaces, which hold
// nothing now.
namespace Database
{
}

namespace Database.Data
{
}
