/*
 * Base class for a level's grid cells. Each cell holds its grid position, its cost and
 * buildability, whether it carries a road, and a snapshot of eight neighbouring tiles taken from
 * the level. From those neighbours it builds two bit masks, road connections and same-type
 * neighbours, and the nested AutoTiler turns them into a frame index and rotation on a one-row
 * texture sheet. Draw goes through DrawHighlight into the AutoTiler, and Texture switches to the
 * level's road sheet whenever the tile has a road.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;

namespace PathPlanner
{
    internal abstract class Tile
    {
        /// <summary>
        /// Side of a tile in pixels, used both to convert grid to screen positions and as the width
        /// of each frame on a texture sheet.
        /// </summary>
        public const int TileSize = 32;

        /// <summary>
        /// Four-bit mask of orthogonal neighbours, where bit i matches _neighbors[i]: Top 1, Right
        /// 2, Bottom 4, Left 8. The combined names are just the ORed values.
        /// </summary>
        public enum OrdinalNeighbors : byte
        {
            None        = 0b0000,
            Top         = 0b0001,
            Right       = 0b0010,
            Top_Right   = 0b0011,
            Bottom      = 0b0100,
            Top_Bottom  = 0b0101,
            Bottom_Right= 0b0110,
            Top_Bottom_Right 
                        = 0b0111,
            Left        = 0b1000,
            Top_Left    = 0b1001,
            Right_Left  = 0b1010,
            Top_Right_Left
                        = 0b1011,
            Bottom_Left = 0b1100,
            Top_Bottom_Left
                        = 0b1101,
            Bottom_Right_Left 
                        = 0b1110,
            All       = 0b1111
        }

        protected Texture2D _textureSheet;
        protected Texture2D _roadTextureSheet;
        
        protected int _textureVariant;

        /// <summary>
        /// Because the field is static, every tile refers to the level passed to the most recently
        /// constructed tile.
        /// </summary>
        protected static Level _level; //Reference so tiles can use parent level's loaders

        /// <summary>
        /// Indexes 4 to 7 hold the diagonals top-left, top-right, bottom-right and bottom-left.
        /// </summary>
        protected Tile[] _neighbors; //Top, Right, Bottom, Left

        public Texture2D Texture
        {
            get { return HasRoad ? _roadTextureSheet : _textureSheet; }
        }

        protected Point _gridLocation; //Location in grid, NOT pixels
        public Tile[] Neighbors { get { return _neighbors; } }

        protected bool _hasRoad;

        public abstract int Cost { get; }

        public abstract bool IsBuildable { get; }

        public Point GridLocation { get { return _gridLocation; } }

        /// <summary>
        /// Pixel rectangle of the cell: e.g. grid (3, 2) gives (96, 64, 32, 32).
        /// </summary>
        public Rectangle ScreenCoords { get { return new Rectangle(_gridLocation.X * TileSize, _gridLocation.Y * TileSize, TileSize, TileSize); } }

        public virtual bool AutoTilable => false;

        /// <summary>
        /// Sets bit i for each of the four orthogonal neighbours that has a road, and null
        /// neighbours add nothing. E.g. roads above and to the left give 0b1001, Top_Left.
        /// </summary>
        public OrdinalNeighbors RoadConnections 
        { 
            get 
            {
                OrdinalNeighbors result = OrdinalNeighbors.None;
                for (byte i = 0; i < 4; i++)
                {
                    if (_neighbors[i] != null && _neighbors[i].HasRoad)
                        result |= (OrdinalNeighbors)(1 << i);
                }
                return result;
            } 
        }

        /// <summary>
        /// Like RoadConnections, but it covers all eight slots and matches the exact runtime type,
        /// so a subclass does not count as its base. Bits 4 to 7 come from the diagonals.
        /// </summary>
        public byte NeighborsOfSameType
        {
            get
            {
                byte result = 0;
                for (byte i = 0; i < _neighbors.Length; i++)
                {
                    if (_neighbors[i] != null && _neighbors[i].GetType() == this.GetType())
                        result |= (byte)(1 << i);
                }
                return result;
            }
        }


        public virtual bool HasRoad
        {
            get { return _hasRoad; }
            set
            {
                _hasRoad = value;
                
            }
        }

        /// <summary>
        /// _level must be set before the road sheet and the neighbours are read from it.
        /// </summary>
        protected Tile(Level level, Point gridLocation)
        {
            _level = level;
            _roadTextureSheet = _level.RoadTextureSheet;
            _gridLocation = gridLocation;
            // The neighbour array is a snapshot of what the level returns now; it changes only
            // when UpdateNeighbors is called.
            _neighbors = GetNeighboringTiles();
            _hasRoad = false;
        }

        

        /// <summary>
        /// Subclasses use this overload. The chained constructor runs first, so _level is already
        /// set when the sheet is loaded through the level's content manager.
        /// </summary>
        protected Tile(Level level, Point gridLocation, string textureSheetPath)
            : this(level, gridLocation)
        {
            _textureSheet = _level.Content.Load<Texture2D>(textureSheetPath);
        }

        /// <summary>
        /// Default drawing is untinted; the start and end tiles pass green instead, and the blank
        /// tile draws nothing.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            DrawHighlight(spriteBatch, Color.White);
        }

        public virtual void DrawHighlight(SpriteBatch spriteBatch, Color highlightColor)
        {
            AutoTiler.Draw(this, spriteBatch, highlightColor);
            
        }
       
        public void UpdateNeighbors()
        {
            _neighbors = GetNeighboringTiles();
        }

        /// <summary>
        /// An orthogonal slot is null when its cell would fall off the grid. A diagonal slot is
        /// null only when both of its coordinates would; otherwise GetTileAt is asked.
        /// </summary>
        protected Tile[] GetNeighboringTiles()
        {
            return new Tile[]
            {
                _gridLocation.Y - 1 < 0
                    ? null : _level.GetTileAt(new Point(_gridLocation.X, _gridLocation.Y - 1)),


                _gridLocation.X + 1 >= _level.Width
                    ? null : _level.GetTileAt(new Point(_gridLocation.X + 1, _gridLocation.Y)),


                _gridLocation.Y + 1 >= _level.Height
                    ? null : _level.GetTileAt(new Point(_gridLocation.X, _gridLocation.Y + 1)),


                _gridLocation.X - 1 < 0
                    ? null : _level.GetTileAt(new Point(_gridLocation.X - 1, _gridLocation.Y)),

                _gridLocation.X - 1 < 0 && _gridLocation.Y - 1 < 0
                    ? null : _level.GetTileAt(new Point(_gridLocation.X - 1, _gridLocation.Y - 1)),


                _gridLocation.X + 1 >= _level.Width && _gridLocation.Y - 1 < 0
                    ? null : _level.GetTileAt(new Point(_gridLocation.X + 1, _gridLocation.Y- 1)),


                _gridLocation.X + 1 >= _level.Width && _gridLocation.Y + 1 >= _level.Height
                    ? null : _level.GetTileAt(new Point(_gridLocation.X + 1, _gridLocation.Y+ 1)),


                _gridLocation.X - 1 < 0 && _gridLocation.Y + 1 >= _level.Height
                    ? null : _level.GetTileAt(new Point(_gridLocation.X - 1, _gridLocation.Y + 1))
            };
        }


        /// <summary>
        /// Maps a tile to a source frame and a rotation and then draws it; frames sit side by side
        /// on one row of the sheet.
        /// </summary>
        private static class AutoTiler
        {
            public enum TextureSheets
            {
                RoadTextures,
                TileTextures
            }

            /// <summary>
            /// One frame choice: TextureIndex is the column on the sheet and Rotation is in
            /// degrees, converted to radians at draw time.
            /// </summary>
            protected class TextureSpec
            {
                public int TextureIndex;
                public float Rotation;
                public TextureSpec(int textureIndex, float rotation)
                {
                    TextureIndex = textureIndex;
                    Rotation = rotation;
                }

                /// <summary>
                /// E.g. TextureIndex 4 selects source rectangle (128, 0, 32, 32).
                /// </summary>
                public Rectangle TextureBounds { get { return new Rectangle(TextureIndex * TileSize, 0, TileSize, TileSize); } }

            }

            /// <summary>
            /// Keys are NeighborsOfSameType masks, with the orthogonal bits low and the diagonal
            /// bits high. A frame and its 90-degree rotations cover each group of masks, e.g.
            /// 0b0001 and 0b0010 share frame 1 at 0 and 90 degrees. Every four-bit value from 0 to
            /// 15 is a key, which the fallback in DetermineTextureSpec relies on.
            /// </summary>
            static readonly Dictionary<byte, TextureSpec> _textureLUT = new Dictionary<byte, TextureSpec>()
            {
                { 0b0000, new TextureSpec(0, 0) },

                { 0b0001, new TextureSpec(1, 0) },
                { 0b0010, new TextureSpec(1, 90) },
                { 0b0100, new TextureSpec(1, 180) },
                { 0b1000, new TextureSpec(1, 270) },

                { 0b0011, new TextureSpec(2, 0) },
                { 0b0110, new TextureSpec(2, 90) },
                { 0b1100, new TextureSpec(2, 180) },
                { 0b1001, new TextureSpec(2, 270) },

                { 0b0101, new TextureSpec(3, 0) },
                { 0b1010, new TextureSpec(3, 90) },

                { 0b0111, new TextureSpec(4, 0) },
                { 0b1110, new TextureSpec(4, 90) },
                { 0b1101, new TextureSpec(4, 180) },
                { 0b1011, new TextureSpec(4, 270) },

                { 0b1111, new TextureSpec(5, 0) },

                { 0b0001_1001, new TextureSpec(6, 0)},
                { 0b0010_0011, new TextureSpec(6, 90)},
                { 0b0100_0110, new TextureSpec(6, 180)},
                { 0b1000_1100, new TextureSpec(6, 270)},

                { 0b0001_1101, new TextureSpec(7, 0)},
                { 0b0010_1011, new TextureSpec(7, 90)},
                { 0b0100_0111, new TextureSpec(7, 180)},
                { 0b1000_1110, new TextureSpec(7, 270)},

                { 0b0001_1011, new TextureSpec(8, 0)},
                { 0b0010_0111, new TextureSpec(8, 90)},
                { 0b0100_1110, new TextureSpec(8, 180)},
                { 0b1000_1101, new TextureSpec(8, 270)},

                { 0b0001_1111, new TextureSpec(9, 0)},
                { 0b0010_1111, new TextureSpec(9, 90)},
                { 0b0100_1111, new TextureSpec(9, 180)},
                { 0b1000_1111, new TextureSpec(9, 270)},

                { 0b0011_1011, new TextureSpec(10, 0)},
                { 0b0110_0111, new TextureSpec(10, 90)},
                { 0b1100_1110, new TextureSpec(10, 180)},
                { 0b1001_1101, new TextureSpec(10, 270)},

                { 0b0011_1111, new TextureSpec(11, 0)},
                { 0b0110_1111, new TextureSpec(11, 90)},
                { 0b1100_1111, new TextureSpec(11, 180)},
                { 0b1001_1111, new TextureSpec(11, 270)},

                { 0b0101_1111, new TextureSpec(12, 0)},
                { 0b1010_1111, new TextureSpec(12, 90)},
                { 0b1011_1111, new TextureSpec(13, 0)},
                { 0b0111_1111, new TextureSpec(13, 90)},
                { 0b1110_1111, new TextureSpec(13, 180)},
                { 0b1101_1111, new TextureSpec(13, 270)},

                { 0b1111_1111, new TextureSpec(14, 0)}
            };

            /// <summary>
            /// Redirects masks that have no direct frame. Each entry keeps the four orthogonal bits
            /// and clears some diagonal ones, e.g. 0b0011_1001 becomes 0b0001_1001, and every value
            /// here is a key of _textureLUT.
            /// </summary>
            static readonly Dictionary<byte, byte> _substitutionLUT = new Dictionary<byte, byte>()
            {
                { 0b0011_1001, 0b0001_1001 },
                { 0b0110_0011, 0b0010_0011 },
                { 0b1100_0110, 0b0100_0110 },
                { 0b1001_1100, 0b1000_1100 },

                { 0b0011_0011, 0b0010_0011 },
                { 0b0110_0110, 0b0100_0110 },
                { 0b1100_1100, 0b1000_1100 },
                { 0b1001_1001, 0b0001_1001 },

                { 0b1011_1001, 0b0001_1001 },
                { 0b0111_0011, 0b0010_0011 },
                { 0b1110_0110, 0b0100_0110 },
                { 0b1101_1100, 0b1000_1100 },

                { 0b0111_1011, 0b0011_1011 },
                { 0b1011_1011, 0b0011_1011 },
                { 0b0111_0111, 0b0110_0111 },
                { 0b1110_0111, 0b0110_0111 },
                { 0b1101_1110, 0b1100_1110 },
                { 0b1110_1110, 0b1100_1110 },
                { 0b1011_1101, 0b1001_1101 },
                { 0b1101_1101, 0b1001_1101 },

                { 0b1111_1001, 0b0001_1001 },
                { 0b1111_0011, 0b0010_0011 },
                { 0b1111_0110, 0b0100_0110 },
                { 0b1111_1100, 0b1000_1100 },
                { 0b1111_1011, 0b0011_1011 },
                { 0b1111_0111, 0b0110_0111 },
                { 0b1111_1110, 0b1100_1110 },
                { 0b1111_1101, 0b1001_1101 }
            };

            /// <summary>
            /// Only auto-tiled tiles without a road use the tables, trying a direct key, then a
            /// substitution, then the mask with its diagonal bits dropped.
            /// </summary>
            private static TextureSpec DetermineTextureSpec(Tile tile)
            {

                byte neighbors = tile.NeighborsOfSameType;
                TextureSpec result;

                if (tile.AutoTilable && !tile.HasRoad)
                {
                    if (!_textureLUT.ContainsKey(neighbors))
                        if(!_substitutionLUT.TryGetValue(neighbors, out neighbors))
                            neighbors = (byte)(tile.NeighborsOfSameType & 0b1111);
                    
                    if (!_textureLUT.TryGetValue(neighbors, out result))
                        throw new Exception();
                }
                else
                    result = new TextureSpec((int)(tile.HasRoad ? tile.RoadConnections : OrdinalNeighbors.None), 0);

                return result;
            }


            public static void DrawHighlight(Tile tile, 
                SpriteBatch spriteBatch, Color highlightColor)
            {
                var spec = DetermineTextureSpec(tile);

                // The destination is offset by half a tile and the origin is set to the frame
                // centre, so rotation turns the sprite about the cell centre while it still covers
                // the cell.
                Rectangle destRect = new Rectangle(tile.ScreenCoords.X + 16, tile.ScreenCoords.Y+ 16, 
                    TileSize, TileSize);

                spriteBatch.Draw(tile.Texture, destRect, spec.TextureBounds, highlightColor,
                    MathHelper.ToRadians(spec.Rotation), new Vector2(16, 16), new SpriteEffects(), 0);
            }

            /// <summary>
            /// Forwards to DrawHighlight; the tint is chosen by the tile's own Draw override.
            /// </summary>
            public static void Draw(Tile tile,
                SpriteBatch spriteBatch, Color highlightColor)
            {
                DrawHighlight(tile, spriteBatch, highlightColor);
            }
        }


        
    }
}
