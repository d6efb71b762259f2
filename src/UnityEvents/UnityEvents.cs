using UnityEngine.Events;
using System;

namespace UnityEvents
{
	#region Single-Value Events
	[Serializable]
	public class F : UnityEvent<float>
	{
	};
	/// <summary>
	/// The listener must take one int. A method with any other signature is not offered for this
	/// event in the inspector.
	/// </summary>
	[Serializable]
	public class I : UnityEvent<int>
	{
	};
	/// <summary>
	/// The argument may be null. Listeners must handle a null string.
	/// </summary>
	[Serializable]
	public class S : UnityEvent<String>
	{
	};
	[Serializable]
	public class B : UnityEvent<Boolean>
	{
	};
	/// <summary>
	/// Values passed as object are boxed when they are value types. The inspector cannot supply a
	/// constant of type object, so listeners are normally added from code.
	/// </summary>
	[Serializable]
	public class O : UnityEvent<object>
	{
	};
	#endregion

	#region Two-Value Events
	/// <summary>
	/// Two-value events follow the same letter rule. The first letter is the first argument, so FI
	/// and IF are different types and are not interchangeable.
	/// </summary>
	[Serializable]
	public class FF : UnityEvent<float, float>
	{
	};
	[Serializable]
	public class FI : UnityEvent<float, int>
	{
	};
	[Serializable]
	public class FS : UnityEvent<float, String>
	{
	};
	[Serializable]
	public class FB : UnityEvent<float, Boolean>
	{
	};
	[Serializable]
	public class FO : UnityEvent<float, object>
	{
	};
	[Serializable]
	public class IF : UnityEvent<int, float>
	{
	};
	[Serializable]
	public class II : UnityEvent<int, int>
	{
	};
	[Serializable]
	public class IS : UnityEvent<int, String>
	{
	};
	[Serializable]
	public class IB : UnityEvent<int, Boolean>
	{
	};
	[Serializable]
	public class IO : UnityEvent<int, object>
	{
	};
	/// <summary>
	/// A string argument comes first here. Every invoke must pass it before the float.
	/// </summary>
	[Serializable]
	public class SF : UnityEvent<String, float>
	{
	};
	[Serializable]
	public class SI : UnityEvent<String, int>
	{
	};
	[Serializable]
	public class SS : UnityEvent<String, String>
	{
	};
	[Serializable]
	public class SB : UnityEvent<String, Boolean>
	{
	};
	[Serializable]
	public class SO : UnityEvent<String, object>
	{
	};
	[Serializable]
	public class BF : UnityEvent<Boolean, float>
	{
	};
	[Serializable]
	public class BI : UnityEvent<Boolean, int>
	{
	};
	[Serializable]
	public class BS : UnityEvent<Boolean, String>
	{
	};
	[Serializable]
	public class BB : UnityEvent<Boolean, Boolean>
	{
	};
	[Serializable]
	public class BO : UnityEvent<Boolean, object>
	{
	};
	[Serializable]
	public class OF : UnityEvent<object, float>
	{
	};
	[Serializable]
	public class OI : UnityEvent<object, int>
	{
	};
	[Serializable]
	public class OS : UnityEvent<object, String>
	{
	};
	[Serializable]
	public class OB : UnityEvent<object, Boolean>
	{
	};
	/// <summary>
	/// Both arguments are object. Receivers must cast each one and should expect nulls or
	/// unexpected types.
	/// </summary>
	[Serializable]
	public class OO : UnityEvent<object, object>
	{
	};
	#endregion

	#region Three-Value Events
	/// <summary>
	/// Three-value events use one letter per argument, in invoke order, and UnityEvent itself takes
	/// at most four arguments. Renaming or removing any class in this file breaks every serialized
	/// field that uses it, and the listeners already wired to it in scenes and prefabs are lost.
	/// </summary>
	[Serializable]
	public class FFF : UnityEvent<float, float, float>
	{
	};
	[Serializable]
	public class FFI : UnityEvent<float, float, int>
	{
	};
	[Serializable]
	public class FFS : UnityEvent<float, float, String>
	{
	};
	[Serializable]
	public class FFB : UnityEvent<float, float, Boolean>
	{
	};
	[Serializable]
	public class FFO : UnityEvent<float, float, object>
	{
	};
	/// <summary>
	/// The types are float, int, float. Because of the middle int, a float value passed second must
	/// be converted by the caller before the call.
	/// </summary>
	[Serializable]
	public class FIF : UnityEvent<float, int, float>
	{
	};
	[Serializable]
	public class FII : UnityEvent<float, int, int>
	{
	};
	[Serializable]
	public class FIS : UnityEvent<float, int, String>
	{
	};
	[Serializable]
	public class FIB : UnityEvent<float, int, Boolean>
	{
	};
	[Serializable]
	public class FIO : UnityEvent<float, int, object>
	{
	};
	/// <summary>
	/// Provides an event consisting of three parameters.<br/>
	/// First parameter:<br/>
	/// Type: float<br/>
	/// Second parameter:<br/>
	/// Type: string<br/>
	/// Third parameter:<br/>
	/// Type: float<br/>
	/// </summary>
	[Serializable]
	public class FSF : UnityEvent<float, String, float>
	{
	};
	/// <summary>
	/// Provides an event consisting of three parameters.<br/>
	/// First parameter:<br/>
	/// Type: float<br/>
	/// Second parameter:<br/>
	/// Type: string<br/>
	/// Third parameter:<br/>
	/// Type: int<br/>
	/// </summary>
	[Serializable]
	public class FSI : UnityEvent<float, String, int>
	{
	};
	/// <summary>
	/// Provides an event consisting of three parameters.<br/>
	/// First parameter:<br/>
	/// Type: float<br/>
	/// Second parameter:<br/>
	/// Type: string<br/>
	/// Third parameter:<br/>
	/// Type: string<br/>
	/// </summary>
	[Serializable]
	public class FSS : UnityEvent<float, String, String>
	{
	};
	/// <summary>
	/// Provides an event consisting of three parameters.<br/>
	/// First parameter:<br/>
	/// Type: float<br/>
	/// Second parameter:<br/>
	/// Type: string<br/>
	/// Third parameter:<br/>
	/// Type: bool<br/>
	/// </summary>
	[Serializable]
	public class FSB : UnityEvent<float, String, Boolean>
	{
	};
	/// <summary>
	/// Provides an event consisting of three parameters.<br/>
	/// First parameter:<br/>
	/// Type: float<br/>
	/// Second parameter:<br/>
	/// Type: string<br/>
	/// Third parameter:<br/>
	/// Type: object<br/>
	/// </summary>
	[Serializable]
	public class FSO : UnityEvent<float, String, object>
	{
	};
	/// <summary>
	/// Provides an event consisting of three parameters.<br/>
	/// First parameter:<br/>
	/// Type: float<br/>
	/// Second parameter:<br/>
	/// Type: bool<br/>
	/// Third parameter:<br/>
	/// Type: float<br/>
	/// </summary>
	[Serializable]
	public class FBF : UnityEvent<float, Boolean, float>
	{
	};
	/// <summary>
	/// Provides an event consisting of three parameters.<br/>
	/// First parameter:<br/>
	/// Type: float<br/>
	/// Second parameter:<br/>
	/// Type: bool<br/>
	/// Third parameter:<br/>
	/// Type: int<br/>
	/// </summary>
	[Serializable]
	public class FBI : UnityEvent<float, Boolean, int>
	{
	};
	/// <summary>
	/// Provides an event consisting of three parameters.<br/>
	/// First parameter:<br/>
	/// Type: float<br/>
	/// Second parameter:<br/>
	/// Type: bool<br/>
	/// Third parameter:<br/>
	/// Type: string<br/>
	/// </summary>
	[Serializable]
	public class FBS : UnityEvent<float, Boolean, String>
	{
	};
	/// <summary>
	/// Provides an event consisting of three parameters.<br/>
	/// First parameter:<br/>
	/// Type: float<br/>
	/// Second parameter:<br/>
	/// Type: bool<br/>
	/// Third parameter:<br/>
	/// Type: bool<br/>
	/// </summary>
	[Serializable]
	public class FBB : UnityEvent<float, Boolean, Boolean>
	{
	};
	/// <summary>
	/// Provides an event consisting of three parameters.<br/>
	/// First parameter:<br/>
	/// Type: float<br/>
	/// Second parameter:<br/>
	/// Type: bool<br/>
	/// Third parameter:<br/>
	/// Type: object<br/>
	/// </summary>
	[Serializable]
	public class FBO : UnityEvent<float, Boolean, object>
	{
	};
	/// <summary>
	/// Provides an event consisting of three parameters.<br/>
	/// First parameter:<br/>
	/// Type: float<br/>
	/// Second parameter:<br/>
	/// Type: object<br/>
	/// Third parameter:<br/>
	/// Type: float<br/>
	/// </summary>
	[Serializable]
	public class FOF : UnityEvent<float, object, float>
	{
	};
	/// <summary>
	/// Provides an event consisting of three parameters.<br/>
	/// First parameter:<br/>
	/// Type: float<br/>
	/// Second parameter:<br/>
	/// Type: object<br/>
	/// Third parameter:<br/>
	/// Type: int<br/>
	/// </summary>
	[Serializable]
	public class FOI : UnityEvent<float, object, int>
	{
	};
	/// <summary>
	/// Provides an event consisting of three parameters.<br/>
	/// First parameter:<br/>
	/// Type: float<br/>
	/// Second parameter:<br/>
	/// Type: object<br/>
	/// Third parameter:<br/>
	/// Type: string<br/>
	/// </summary>
	[Serializable]
	public class FOS : UnityEvent<float, object, String>
	{
	};
	/// <summary>
	/// Provides an event consisting of three parameters.<br/>
	/// First parameter:<br/>
	/// Type: float<br/>
	/// Second parameter:<br/>
	/// Type: object<br/>
	/// Third parameter:<br/>
	/// Type: bool<br/>
	/// </summary>
	[Serializable]
	public class FOB : UnityEvent<float, object, Boolean>
	{
	};
	/// <summary>
	/// Provides an event consisting of three parameters.<br/>
	/// First parameter:<br/>
	/// Type: float<br/>
	/// Second parameter:<br/>
	/// Type: object<br/>
	/// Third parameter:<br/>
	/// Type: object<br/>
	/// </summary>
	[Serializable]
	public class FOO : UnityEvent<float, object, object>
	{
	};
	/// <summary>
	/// The int-first group mirrors the float-first group. For every I-prefixed type, the order of
	/// the second and third letters matches its F-prefixed counterpart.
	/// </summary>
	[Serializable]
	public class IFF : UnityEvent<int, float, float>
	{
	};
	[Serializable]
	public class IFI : UnityEvent<int, float, int>
	{
	};
	[Serializable]
	public class IFS : UnityEvent<int, float, String>
	{
	};
	[Serializable]
	public class IFB : UnityEvent<int, float, Boolean>
	{
	};
	[Serializable]
	public class IFO : UnityEvent<int, float, object>
	{
	};
	[Serializable]
	public class IIF : UnityEvent<int, int, float>
	{
	};
	/// <summary>
	/// All three arguments are int. The compiler cannot catch callers that pass them in the wrong
	/// order, so keep the meaning of each position the same at every invoke.
	/// </summary>
	[Serializable]
	public class III : UnityEvent<int, int, int>
	{
	};
	[Serializable]
	public class IIS : UnityEvent<int, int, String>
	{
	};
	[Serializable]
	public class IIB : UnityEvent<int, int, Boolean>
	{
	};
	[Serializable]
	public class IIO : UnityEvent<int, int, object>
	{
	};
	[Serializable]
	public class ISF : UnityEvent<int, String, float>
	{
	};
	[Serializable]
	public class ISI : UnityEvent<int, String, int>
	{
	};
	[Serializable]
	public class ISS : UnityEvent<int, String, String>
	{
	};
	[Serializable]
	public class ISB : UnityEvent<int, String, Boolean>
	{
	};
	[Serializable]
	public class ISO : UnityEvent<int, String, object>
	{
	};
	[Serializable]
	public class IBF : UnityEvent<int, Boolean, float>
	{
	};
	[Serializable]
	public class IBI : UnityEvent<int, Boolean, int>
	{
	};
	[Serializable]
	public class IBS : UnityEvent<int, Boolean, String>
	{
	};
	[Serializable]
	public class IBB : UnityEvent<int, Boolean, Boolean>
	{
	};
	[Serializable]
	public class IBO : UnityEvent<int, Boolean, object>
	{
	};
	/// <summary>
	/// The object sits in the middle, so listeners receive it second and must cast it themselves.
	/// </summary>
	[Serializable]
	public class IOF : UnityEvent<int, object, float>
	{
	};
	[Serializable]
	public class IOI : UnityEvent<int, object, int>
	{
	};
	[Serializable]
	public class IOS : UnityEvent<int, object, String>
	{
	};
	[Serializable]
	public class IOB : UnityEvent<int, object, Boolean>
	{
	};
	[Serializable]
	public class IOO : UnityEvent<int, object, object>
	{
	};
	/// <summary>
	/// The string-first group has the same layout. A null string first argument is passed through
	/// to listeners unchanged.
	/// </summary>
	[Serializable]
	public class SFF : UnityEvent<String, float, float>
	{
	};
	[Serializable]
	public class SFI : UnityEvent<String, float, int>
	{
	};
	[Serializable]
	public class SFS : UnityEvent<String, float, String>
	{
	};
	[Serializable]
	public class SFB : UnityEvent<String, float, Boolean>
	{
	};
	[Serializable]
	public class SFO : UnityEvent<String, float, object>
	{
	};
	[Serializable]
	public class SIF : UnityEvent<String, int, float>
	{
	};
	[Serializable]
	public class SII : UnityEvent<String, int, int>
	{
	};
	[Serializable]
	public class SIS : UnityEvent<String, int, String>
	{
	};
	[Serializable]
	public class SIB : UnityEvent<String, int, Boolean>
	{
	};
	[Serializable]
	public class SIO : UnityEvent<String, int, object>
	{
	};
	[Serializable]
	public class SSF : UnityEvent<String, String, float>
	{
	};
	[Serializable]
	public class SSI : UnityEvent<String, String, int>
	{
	};
	/// <summary>
	/// With three string arguments, position is the only thing that tells them apart. Callers and
	/// listeners must agree on what each position means.
	/// </summary>
	[Serializable]
	public class SSS : UnityEvent<String, String, String>
	{
	};
	[Serializable]
	public class SSB : UnityEvent<String, String, Boolean>
	{
	};
	[Serializable]
	public class SSO : UnityEvent<String, String, object>
	{
	};
	[Serializable]
	public class SBF : UnityEvent<String, Boolean, float>
	{
	};
	[Serializable]
	public class SBI : UnityEvent<String, Boolean, int>
	{
	};
	[Serializable]
	public class SBS : UnityEvent<String, Boolean, String>
	{
	};
	[Serializable]
	public class SBB : UnityEvent<String, Boolean, Boolean>
	{
	};
	[Serializable]
	public class SBO : UnityEvent<String, Boolean, object>
	{
	};
	[Serializable]
	public class SOF : UnityEvent<String, object, float>
	{
	};
	[Serializable]
	public class SOI : UnityEvent<String, object, int>
	{
	};
	[Serializable]
	public class SOS : UnityEvent<String, object, String>
	{
	};
	[Serializable]
	public class SOB : UnityEvent<String, object, Boolean>
	{
	};
	/// <summary>
	/// The first argument is string and the others are object. Only the first argument can be given
	/// a constant in the inspector without custom code.
	/// </summary>
	[Serializable]
	public class SOO : UnityEvent<String, object, object>
	{
	};
	/// <summary>
	/// Bool-first three-value events exist only for these two combinations. Any other bool-first
	/// triple must be added as a new class here, with the same attribute, before a field can use
	/// it.
	/// </summary>
	[Serializable]
	public class BFF : UnityEvent<Boolean, float, float>
	{
	};
	[Serializable]
	public class BFI : UnityEvent<Boolean, float, int>
	{
	};
	#endregion
}
