// Stand-in for the PlayFab SDK: src/ only names these namespaces in `using` lines, so they are empty.
namespace PlayFab
{
}

namespace PlayFab.ClientModels
{
}
