/*
 * Closes the generic sender over bool and adds no members of its own.
 */
namespace Lantevia.Games
{
    public class DispatchSenderBool : DispatchSenderBase<bool>
    {
        
    }
}
