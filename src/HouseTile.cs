/*
 * Buildable cell where a road costs 50. Without a road it draws frame 0 of its house sheet; with
 * one it draws the road frame for its connections.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PathPlanner
{
    class HouseTile : Tile
    {
        const string TextureSheetPath = @"Textures/HouseTexture";
        public override int Cost => 50;

        public override bool IsBuildable => true;

       

        public HouseTile(Level level, Point gridLocation) : base(level, gridLocation, TextureSheetPath)
        {
            _textureVariant = 0;
        }
    }
}
