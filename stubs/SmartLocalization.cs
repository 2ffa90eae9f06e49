// Stand-in for the SmartLocalization package's namespace: three panels import it and take nothing
// from it; the game's texts come from LocalizationText.
namespace SmartLocalization
{
}
