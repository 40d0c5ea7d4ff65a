// Stand-in for the tk2d toolkit's sprite collection data, which the game names only as a type.
public class tk2dSpriteCollectionData
{
}
