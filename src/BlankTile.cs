/*
 * Fills a grid cell that costs nothing, cannot be built on and always reports no road; its Draw
 * returns at once, so the cell is never drawn even though the base constructor still loads a
 * texture sheet.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PathPlanner
{
    class BlankTile : Tile
    {
        const string TextureSheetPath = @"Textures/EmptyTileTexture";
        public override int Cost => 0;

        public override bool IsBuildable => false;

        public override bool HasRoad => false;


        public BlankTile(Level level, Point gridLocation)
            : base(level, gridLocation, TextureSheetPath)
        {
            _textureVariant = 0;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            return;
        }
    }
}
