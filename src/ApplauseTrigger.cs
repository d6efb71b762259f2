/// <summary>
/// Sound trigger on objects tagged Applause; the inspector event plays the applause.
/// </summary>
public class ApplauseTrigger : PlaySoundTrigger
{
}
