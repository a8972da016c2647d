/*
 * Impassable cell: it cannot be built on and its cost is 0. It is auto-tiled, so its frame and
 * rotation come from which of its neighbours are also mountains.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PathPlanner
{
    class MountainTile : Tile
    {
        const string TextureSheetPath = @"Textures/MountainTexture";

        public override int Cost => 0;

        public override bool IsBuildable => false;

        public override bool AutoTilable => true;


        public MountainTile(Level level, Point gridLocation) :base(level,gridLocation,TextureSheetPath)
        {
            _textureVariant = 0;
        }
    }
}
