// Stand-in for the NaughtyAttributes package: src/ only names its namespace in a `using` line, so it is empty.
namespace NaughtyAttributes
{
}
