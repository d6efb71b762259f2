// Stand-in for the UniRx package: src/ only names its namespace in a `using` line, so it is empty.
namespace UniRx
{
}
