/*
 * Buildable cell where a road costs 20. It is auto-tiled, so without a road its frame and rotation
 * follow which of its neighbours are also water.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PathPlanner
{
    class WaterTile : Tile
    {
        const string TextureSheetPath = @"Textures/WaterTexture";
        public override int Cost => 20;

        public override bool IsBuildable => true;

        public override bool AutoTilable => true;

        

        public WaterTile(Level level, Point gridLocation) : base(level, gridLocation, TextureSheetPath)
        {
            _textureVariant = 0;
        }


    }
}
