/*
 * Returns the given level unchanged as the quality advancement value.
 */
using zenrelin;

public class HeroQuality
{
    public static int GetQualityAdv(int level)
    {
        return level;
    }
}
