/*
 * Closes the generic sender over int, matching the int listener that unboxes message data.
 */
using UnityEngine;
namespace Lantevia.Games
{
    public class DispatchSenderInt : DispatchSenderBase<int>
    {
        
    }
}
