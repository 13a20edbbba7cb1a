/*
 * Plays one of two snoring clips from the SoundManager singleton's sound database through its
 * PlaySounds method.
 */
using UnityEngine;

public class SnoringSounds : MonoBehaviour
{
    public void SantaSnoring()
    {
        SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.SantaSnoring);
    }

    public void LadySantaSnoring()
    {
        SingeltonBase<SoundManager>.Instance.PlaySounds(SingeltonBase<SoundManager>.Instance._soundDatabase.LadySantaSnoring);
    }
}
