/*
 * A contract for objects that can report using a sprite collection and rebuild themselves.
 */
namespace tk2dRuntime
{
    public interface ISpriteCollectionForceBuild {
        bool UsesSpriteCollection( tk2dSpriteCollectionData spriteCollection );
        void ForceBuild();
    }
}
