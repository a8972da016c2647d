/*
 * Origin cell of the level. It starts with a road and its HasRoad getter always returns true, so
 * setting HasRoad changes only the field; it costs nothing and draws its road frame tinted green.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PathPlanner
{
    class StartTile : Tile
    {
        const string TextureSheetPath = @"Textures/EmptyTileTexture";
        public override int Cost => 0;

        public override bool IsBuildable => true;

        public override bool HasRoad => true;

        public StartTile(Level level, Point gridLocation)
            : base(level, gridLocation, TextureSheetPath)
        {
            _hasRoad = true;
            _textureVariant = 0;
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            DrawHighlight(spriteBatch, Color.Green);
        }
    }
}
