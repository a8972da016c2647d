/*
 * Ordinary buildable ground where a road costs 10. It is not auto-tiled, so it draws frame 0 of
 * its sheet until it gets a road, then the road frame that matches its connections.
 */
using MonoGame.Extended.ViewportAdapters;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PathPlanner
{
    class EmptyTile : Tile
    {
        const string TextureSheetPath = @"Textures/EmptyTileTexture";
        public override int Cost => 10;

        public override bool IsBuildable => true;

       

        public EmptyTile(Level level, Point gridLocation)
            : base(level, gridLocation, TextureSheetPath)
        {
            _textureVariant = 0;
        }

    }
}
