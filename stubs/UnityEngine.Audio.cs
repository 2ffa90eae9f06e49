// Stand-in for Unity's audio namespace (UnityEngine.Audio): Game4Panel_J2 imports it and takes
// nothing from it; the sources that play sound are UnityEngine.AudioSource.
namespace UnityEngine.Audio
{
}
