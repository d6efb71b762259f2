// Stand-in for the Dusk package: src/ only names its namespace in a `using` line, so it is empty.
namespace Dusk
{
}
