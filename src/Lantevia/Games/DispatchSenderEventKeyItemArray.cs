/*
 * Closes the generic sender over EventKeyItem arrays and adds no members.
 */
namespace Lantevia.Games
{
    public class DispatchSenderEventKeyItemArray : DispatchSenderBase<EventKeyItem[]>
    {

    }
}
