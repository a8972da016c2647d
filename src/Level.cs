using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PathPlanner {
    /// <summary>
    /// A state representing a level the player is currently playing.
    /// </summary>
    internal class Level : State, IDisposable {
        private static Texture2D _roadTextureSheet;
        private Texture2D _backgroundTexture;
        private SpriteFont _font;
        private UI _ui;
        private Tile[,] _tiles;
        private Point _start;
        private Point _end;
        private int _budgetRemaining;
        private bool _isComplete;
        public int LevelNum;

        public int CRankCost;
        public int BRankCost;
        public int ARankCost;

        public int Budget;

        private SoundEffect _soundCongrats;

        /// <summary>
        /// Gets the width of the current level.
        /// </summary>
        public int Width {
            get { return _tiles.GetLength(0); }
        }

        /// <summary>
        /// Gets the height of the current level.
        /// </summary>
        public int Height {
            get { return _tiles.GetLength(1); }
        }

        /// <summary>
        /// DON'T TOUCH THIS
        /// </summary>
        public Texture2D RoadTextureSheet {
            get { return _roadTextureSheet; }
        }

        public SpriteFont Font {
            get { return _font; }
        }

        public Tile[,] Tiles {
            get { return _tiles; }
        }

        public Point Start {
            get { return _start; }
        }

        public Point End {
            get { return _end; }
        }

        public int BudgetRemaining {
            get { return _budgetRemaining; }
            set { _budgetRemaining = value; }
        }

        public bool IsComplete {
            get { return _isComplete; }
        }

        /// <summary>
        /// Constructs a new level.
        /// </summary>
        /// <param name="game">The PathPlannerGame that this level belongs to.</param>
        /// <param name="graphicsDevice">The device to draw to.</param>
        /// <param name="content">The ContentManager to load with.</param>
        /// <param name="levelNum">The number of the current level. Corresponds to the file level{levelNum}.csv.</param>
        public Level(PathPlannerGame game, GraphicsDevice graphicsDevice, ContentManager content, int levelNum)
            : this(game, graphicsDevice, $"Content/Levels/level{levelNum}.csv", levelNum) { }

        /// <summary>
        /// Constructs a new level.
        /// </summary>
        /// <param name="game">The PathPlannerGame that this level belongs to.</param>
        /// <param name="graphicsDevice">The device to draw to.</param>
        /// <param name="filePath">The path of the file to load.</param>
        /// <param name="levelNum">The number of the current level. Corresponds to the file level{levelNum}.csv.</param>
        public Level(PathPlannerGame game, GraphicsDevice graphicsDevice, string filePath, int levelNum)
            : base(game, graphicsDevice, new ContentManager(game.Services, "Content")) {
            LevelNum = levelNum;
            _isComplete = false;
            _ui = new UI(this);
            LoadContent(filePath);
        }

        /// <summary>
        /// Loads all the needed content.
        /// </summary>
        /// <param name="filePath">The path of the file to load.</param>
        private void LoadContent(string filePath) {
            _font = _content.Load<SpriteFont>("UI/Font");
            _roadTextureSheet = _content.Load<Texture2D>("Textures/RoadTexture");
            _backgroundTexture = _content.Load<Texture2D>("Textures/BackgroundTexture");
            using (Stream fileStream = TitleContainer.OpenStream(filePath)) {
                LoadContent(fileStream);
            }
        }

        /// <summary>
        /// Loads the file into the current level.
        /// </summary>
        /// <param name="fileStream">The file to make the current level into.</param>
        /// <exception cref="ContentLoadException">The input file did not represent a valid level.</exception>
        private void LoadContent(Stream fileStream) {
            int width;
            List<string> lines = new List<string>();

            using (StreamReader reader = new StreamReader(fileStream)) {
                string line = reader.ReadLine();

                string[] scores = line.Split(",");
                
                // The first row holds the budget, then the A, B and C thresholds. Nothing is built
                // yet, so the budget remaining starts equal to the budget.
                _budgetRemaining = int.Parse(scores[0]);
                Budget = int.Parse(scores[0]);
                ARankCost = int.Parse(scores[1]);
                BRankCost = int.Parse(scores[2]);
                CRankCost = int.Parse(scores[3]);

                // The second row fixes the width: commas are stripped so each remaining character
                // is one tile. Every later row must have this same length after stripping.
                line = reader.ReadLine().Replace(",", "");
                width = line.Length;

                // This loop re-adds the second row as the first map row, so the map starts at the
                // file's second line and the score row is never a tile row.
                while (line != null) {

                    lines.Add(line.Replace(",", ""));
                    
                    if (lines[lines.Count - 1].Length != width) {
                        throw new ContentLoadException($"The length of line {lines.Count} is different from all preceeding lines.");
                    }
                    line = reader.ReadLine();
                }
            }

            // Tiles are indexed [x, y], so the first dimension is the column count. Width and
            // Height read dimensions 0 and 1 in that order.
            _tiles = new Tile[width, lines.Count];

            for (int y = 0; y < Height; y++) {
                for (int x = 0; x < Width; x++) {

                    // A row shorter than the width was already rejected above, so indexing by x is
                    // within range here.
                    char tileType = lines[y][x];

                    // Any failure from LoadTile, including an unknown tile letter, is rethrown as
                    // a ContentLoadException, so callers see only that one type.
                    try {
                        _tiles[x, y] = LoadTile(tileType, new Point(x, y));
                    }
                    catch {
                        throw new ContentLoadException($"Invalid level file {"file"}");
                    }
                }
            }

            // Neighbours are linked only after the whole grid is filled, because a tile may refer
            // to tiles later in the scan that do not exist yet.
            foreach (Tile tile in _tiles) {
                tile.UpdateNeighbors();
            }
        }

        /// <summary>
        /// Reads in a tile with the given parameters.
        /// </summary>
        /// <param name="tileType">The type of tile to load.</param>
        /// <param name="location">The location of the tile to load.</param>
        /// <returns>A Tile object representing a tile with the given params.</returns>
        /// <exception cref="ContentLoadException">An invalid tile was given as input. Read form file likely.</exception>
        private Tile LoadTile(char tileType, Point location) {
            // Every tile on the outer edge becomes a BlankTile whatever letter the file holds
            // there, so an S or F placed on the edge never sets Start or End.
            if (location.X == 0 || location.X == Width - 1 || location.Y == 0 || location.Y == Height - 1) {
                return new BlankTile(this, location);
            }

            // Grid cells from column 47 to 58 and row 21 to 28 are also forced blank, whatever the
            // file says. Rectangle.Contains excludes the right and bottom edges, so column 59 and
            // row 29 keep their file letter.
            Rectangle middleMap = new Rectangle(47, 21, 12, 8);

            if (middleMap.Contains(location)){
                return new BlankTile(this, location);
            }

            switch (tileType) {
                case 'D':
                    return new EmptyTile(this, location);
                case 'H':
                    return new HouseTile(this, location);
                case 'M':
                    return new MountainTile(this, location);
                case 'W':
                    return new WaterTile(this, location);
                case 'S':
                    // If the file holds more than one S or F, the last one scanned wins, row by
                    // row and left to right.
                    _start = location;
                    return new StartTile(this, location);
                case 'F':
                    _end = location;
                    return new EndTile(this, location);
                default:
                    throw new ContentLoadException();
            }
        }

        public void Dispose() {
            _content.Unload();
        }

        public override void Update(GameTime gameTime, KeyboardState keyboardState, MouseState mouseState) {
            MouseFSM.Update(this, mouseState);
            _isComplete = Algorithm.IsComplete(this);
            _ui.Update(gameTime, mouseState);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
            DrawBackground(spriteBatch);
            DrawTiles(spriteBatch);
            MouseFSM.Draw(this, spriteBatch);
            _ui.Draw(gameTime, spriteBatch);
        }

        /// <summary>
        /// Draws the background of the level.
        /// </summary>
        /// <param name="spriteBatch">The SpriteBatch with which to draw.</param>
        private void DrawBackground(SpriteBatch spriteBatch) {
            spriteBatch.Draw(_backgroundTexture, new Rectangle(0, 0, 1920, 960), Color.White);
        }

        /// <summary>
        /// Draws all of the tiles in the level.
        /// </summary>
        /// <param name="spriteBatch">The SpriteBatch with which to draw.</param>
        private void DrawTiles(SpriteBatch spriteBatch) {
            foreach (Tile tile in _tiles) {
                if (tile != MouseFSM.HoveredTile(this)) tile.Draw(spriteBatch);
            }
        }

        /// <summary>
        /// Calculates the current budget remaining based on all objects currently in the level.
        /// </summary>
        private void CalculateBudgetRemaining() {
            // Each road tile subtracts its cost from the budget.
            // For example, a budget of 100 with roads on three tiles costing 10 leaves 70. Start
            // and end tiles count too if HasRoad is true on them.
            _budgetRemaining = Budget;
            foreach (Tile tile in _tiles) {
                if (tile.HasRoad) _budgetRemaining -= tile.Cost;
            }
        }

        /// <summary>
        /// Returns the rank of the level based on the current costs of the road system.
        /// </summary>
        /// <returns>The rank of the level.</returns>
        private string CalculateRank() {
            // A higher remaining budget gives a better rank, so the thresholds are compared with
            // >= from A down. For example, with A 50, B 30 and C 10, a remainder of 30 ranks B and
            // 9 ranks D.
            if (_budgetRemaining >= ARankCost) {
                return "A";
            }
            else if (_budgetRemaining >= BRankCost) {
                return "B";
            }
            else if (_budgetRemaining >= CRankCost) {
                return "C";
            }
            else {
                return "D";
            }
        }

        /// <summary>
        /// Converts screen coords to grid coords.
        /// </summary>
        /// <param name="screenCoords">The coordinates on the screen to convert to grid coordinates.</param>
        /// <returns>The equivalent coordinates on the grid.</returns>
        public Point ViewportToGrid(Point screenCoords) {
            // Converts viewport point to tile point on grid
            int column = MathHelper.Clamp(screenCoords.X / Tile.TileSize, 0, _graphicsDevice.Viewport.Width / Tile.TileSize - 1);
            int row = MathHelper.Clamp(screenCoords.Y / Tile.TileSize, 0, _graphicsDevice.Viewport.Height / Tile.TileSize - 1);
            return new Point(column, row);
        }

        public Tile GetTileAt(Point location) {
            if (new Rectangle(0, 0, Width, Height).Contains(location)) return _tiles[location.X, location.Y];
            return null;
        }

        public List<Tile> GetTilesInLine(Point start, Point end) {
            List<Tile> tilesInLine = new List<Tile>();
            // This is Bresenham's line algorithm over grid cells. dy is stored as a negative value
            // so the one error term serves both axes.
            int dx = Math.Abs(end.X - start.X), sx = start.X < end.X ? 1 : -1;
            int dy = -Math.Abs(end.Y - start.Y), sy = start.Y < end.Y ? 1 : -1;
            int error = dx + dy;

            while (true) {
                // GetTileAt returns null outside the grid, so the list can hold null entries;
                // callers skip them.
                tilesInLine.Add(GetTileAt(start));
                // start is a copy of the Point passed in, because Point is a struct, so stepping
                // it does not move the caller's point.
                if (start == end) break;
                int e2 = 2 * error;
                if (e2 - dy > dx - e2) {
                    if (start.X == end.X) break;
                    error += dy;
                    start.X += sx;
                }
                else {
                    if (start.Y == end.Y) break;
                    error += dx;
                    start.Y += sy;
                }
            }

            return tilesInLine;
        }

        /// <summary>
        /// Methods for the algorithm checking if the level has been completed.
        /// </summary>
        public static class Algorithm {
            /// <summary>
            /// Checks if the roads are a legal solution.
            /// </summary>
            /// <param name="level">The level to check.</param>
            /// <returns>True if the road system is solved, false otherwise.</returns>
            public static bool IsComplete(Level level) {
                Tile start = level.GetTileAt(level.Start);
                Tile end = level.GetTileAt(level.End);


                // The start tile is marked visited before the search begins. The search then
                // follows only neighbours that have a road, so the end counts as reached only if
                // it has a road and a road chain joins it to the start.
                List<Tile> visited = new List<Tile>() { start };
                DepthFirstSearch(start, end, visited);

                return visited.Contains(end);
            }

            /// <summary>
            /// The search is recursive, so its depth grows with the length of the road chain.
            /// Visited is a List, so each Contains check is linear in the tiles reached so far.
            /// </summary>
            private static void DepthFirstSearch(Tile start, Tile end, List<Tile> visited) {
                foreach (Tile neighbor in start.Neighbors) {
                    if (neighbor != null && !visited.Contains(neighbor) && neighbor.HasRoad) {
                        visited.Add(neighbor);
                        DepthFirstSearch(neighbor, end, visited);
                    }
                }
            }
        }

        /// <summary>
        /// Handles input from the mouse.
        /// </summary>
        private static class MouseFSM {
            /// <summary>
            /// The mouse states move from NotClicked on press, to Clicked, then to Dragging once
            /// the cursor leaves the pressed cell, or back to NotClicked on release.
            /// </summary>
            private enum States {
                NotClicked,
                Clicked,
                Dragging
            }

            /// <summary>
            /// These fields are static, so the mouse state carries across Level instances, for
            /// example after a reset.
            /// </summary>
            private static bool _buildingRoad;
            private static Point _mousePosition;
            private static Point _startPoint;
            private static States _state;
            private static List<Tile> _lineTiles;
            private static SoundEffect _soundTile;
            private static Texture2D _pixel;

            static MouseFSM() {
                _buildingRoad = false;
                _mousePosition = new Point(0, 0);
                _startPoint = new Point(0, 0);
                _lineTiles = new List<Tile>();
            }

            public static Tile HoveredTile(Level level) {
                return level.GetTileAt(level.ViewportToGrid(_mousePosition));
            }

            public static void Update(Level level, MouseState mouseState) {
                _mousePosition = mouseState.Position;
                // Check current state and see if left mouse button is toggled on or off
                // _buildingRoad represents whether we place a road or remove from mouse click
                switch (_state) {
                    case States.NotClicked: {
                        _buildingRoad = false;
                        if (mouseState.LeftButton == ButtonState.Pressed) {
                            Tile hoveredTile = HoveredTile(level);
                            if (hoveredTile != null) {
                                // The press decides the mode for the whole gesture. Pressing an
                                // empty tile, or the start or end tile, builds roads; pressing any
                                // other road tile removes them.
                                _buildingRoad = !hoveredTile.HasRoad || hoveredTile.GridLocation == level.Start ||
                                                hoveredTile.GridLocation == level.End;
                            }

                            // The anchor cell is clamped to the viewport grid, not to the level. A
                            // cell that ViewportToGrid returns outside the level still maps to a
                            // null tile.
                            _startPoint = level.ViewportToGrid(mouseState.Position);
                            _state = States.Clicked;
                        }

                        break;
                    }
                    // The moved-cell case comes before the release case. A press that moves and
                    // releases in the same frame therefore becomes a drag, not a click.
                    case States.Clicked when level.ViewportToGrid(mouseState.Position) != _startPoint: {
                        // A different box is being hovered while mouse button is still clicked,
                        // this is a drag movement and state will transition
                        _state = States.Dragging;
                        break;
                    }
                    case States.Clicked when mouseState.LeftButton == ButtonState.Released: {
                        // This is just a regular click, simple toggle if the tile at the current
                        // hover is able to be toggled
                        _soundTile = level.Content.Load<SoundEffect>("Sounds\\buttonClick");
                        _soundTile.Play();
                        Tile tileHovered = HoveredTile(level);
                        // HasRoad changes only on buildable tiles, but the budget remaining is
                        // recalculated either way.
                        if (tileHovered != null && tileHovered.IsBuildable)
                            tileHovered.HasRoad = _buildingRoad;
                        level.CalculateBudgetRemaining();
                        _state = States.NotClicked;
                        break;
                    }
                    case States.Dragging: {
                        _lineTiles = level.GetTilesInLine(_startPoint, level.ViewportToGrid(mouseState.Position));
                        if (mouseState.LeftButton == ButtonState.Released) {
                            _soundTile = level.Content.Load<SoundEffect>("Sounds\\buttonClick");
                            _soundTile.Play();
                            // One unbuildable tile in the dragged line cancels the whole line;
                            // nothing in it changes.
                            if (!IsLineIllegal(_lineTiles)) {
                                foreach (Tile tile in _lineTiles) {
                                    if (tile != null) tile.HasRoad = _buildingRoad;
                                }
                            }
                            level.CalculateBudgetRemaining();
                            _state = States.NotClicked;
                        }

                        break;
                    }
                }
            }

            private static bool IsLineIllegal(List<Tile> tiles) {
                bool isIllegal = false;
                foreach (Tile tile in tiles) {
                    if (tile != null) isIllegal |= !(tile.IsBuildable);
                }
                return isIllegal;
            }

            public static void Draw(Level level, SpriteBatch spriteBatch) {
                // The cursor label shows the signed cost of the pending action: positive for
                // building, negative for removing.
                int expenseCur = (HoveredTile(level) != null) ? HoveredTile(level).Cost : 0;
                if (_state == States.Dragging) {
                    expenseCur = 0;
                    foreach (Tile tile in _lineTiles) {
                        bool isIllegal = IsLineIllegal(_lineTiles);
                        if (tile != null) {
                            tile.DrawHighlight(spriteBatch,
                                _buildingRoad && !isIllegal
                                    ? new Color(Color.Orange, 120)
                                    : new Color(Color.Red, 120));
                                // Only tiles whose road state would actually change add to the
                                // cost. For example, dragging a build over two empty tiles costing
                                // 10 and one existing road shows 20.
                                expenseCur += tile.Cost * ((tile.HasRoad != _buildingRoad) ? 1 : 0);
                        }
                    }

                    // When removing, the sum is negated to show a refund.
                    expenseCur *= _buildingRoad ? 1 : -1;
                }
                else if (_state == States.Clicked && HoveredTile(level) != null) {
                    HoveredTile(level).DrawHighlight(spriteBatch,
                        _buildingRoad
                            ? new Color(Color.Orange, 120)
                            : new Color(Color.Red, 120));
                    expenseCur *= _buildingRoad ? 1 : -1;
                }
                else if (HoveredTile(level) != null) {
                    HoveredTile(level).DrawHighlight(spriteBatch, new Color(Color.Orange, 120));
                    expenseCur *= HoveredTile(level).HasRoad ? -1 : 1;
                }

                string text = $"${expenseCur}";
                int width = (int)level._font.MeasureString(text).X + 2;
                int height = (int)level._font.MeasureString(text).Y + 2;
                Rectangle rectangle = new Rectangle(_mousePosition.X + 18, _mousePosition.Y, width, height);
                if (_pixel == null) {
                    _pixel = new Texture2D(level.Game.GraphicsDevice, 1, 1);
                    _pixel.SetData(new Color[] { Color.White });
                }
                spriteBatch.Draw(_pixel, rectangle, Color.White);
                spriteBatch.DrawString(level._font, text,
                    new Vector2(_mousePosition.X + 20, _mousePosition.Y), Color.Black);
            }
        }

        /// <summary>
        /// A menu screen to pop up upon completion of the current level.
        /// </summary>
        internal class EndScreen : State {
            private Button _nextLevel;
            private Button _retry;
            private Button _mainMenu;

            private readonly Level _level;
            
            public EndScreen(PathPlannerGame game, GraphicsDevice graphicsDevice, ContentManager content, Level level)
                : base(game, graphicsDevice, content) {
                _level = level;
                InitButtons();
            }

            public override void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
                _level.DrawBackground(spriteBatch);
                _level.DrawTiles(spriteBatch);

                Rectangle background = new Rectangle(760, 280, 400, 500);
                spriteBatch.Draw(_level.Content.Load<Texture2D>("UI/EndLevelBox"), background, Color.White);
                _nextLevel.Draw(gameTime, spriteBatch);
                _retry.Draw(gameTime, spriteBatch);
                _mainMenu.Draw(gameTime, spriteBatch);

                string scoreTextBox = $"   Budget remaining: {_level._budgetRemaining}\n" +
                                      $"              Rank: {_level.CalculateRank()}";
                spriteBatch.DrawString(_level.Font, scoreTextBox,
                    new Vector2(800, 330), Color.Black);
            }

            public void InitButtons() {
                _nextLevel = new Button(_level.Content.Load<Texture2D>("UI/TempButton"), _level.Content.Load<SpriteFont>("UI/Font")) {
                    Position = new Vector2(860, 400),
                    Text = "Next Level",
                    IsEnabled = false
                };
                _nextLevel.Click += (sender, e) => LevelClick(sender, e, 1);

                _retry = new Button(_level.Content.Load<Texture2D>("UI/TempButton"), _level.Content.Load<SpriteFont>("UI/Font")) {
                    Position = new Vector2(860, 500),
                    Text = "Retry Level",
                    IsEnabled = true
                };
                _retry.Click += (sender, e) => LevelClick(sender, e,2);
                _mainMenu = new Button(_level.Content.Load<Texture2D>("UI/TempButton"), _level.Content.Load<SpriteFont>("UI/Font")) {
                    Position = new Vector2(860, 600),
                    Text = "Main Menu",
                    IsEnabled = true
                };
                _mainMenu.Click += (sender, e) => LevelClick(sender, e, 3);
            }

            public override void Update(GameTime gameTime, KeyboardState keyboardState, MouseState mouseState) {
                _nextLevel.Update(gameTime, mouseState);
                _retry.Update(gameTime, mouseState);
                _mainMenu.Update(gameTime, mouseState);

                if (_nextLevel.IsPressed) {
                    _nextLevel.SoundButton = _level.Content.Load<SoundEffect>("Sounds//buttonClick");
                    _nextLevel.SoundButton.Play();
                }

                if (_retry.IsPressed) {
                    _retry.SoundButton = _level.Content.Load<SoundEffect>("Sounds//buttonClick");
                    _retry.SoundButton.Play();
                }

                if (_mainMenu.IsPressed) {
                    _mainMenu.SoundButton = _level.Content.Load<SoundEffect>("Sounds//buttonClick");
                    _mainMenu.SoundButton.Play();
                }

                // Next Level is enabled only below the last level.
                _nextLevel.IsEnabled = _level.LevelNum < _game.NumLevels;
            }

            private void LevelClick(object sender, EventArgs e, int selectionNumber)
            {
                if (selectionNumber == 1)
                {
                    // The Level constructor ignores the content argument and builds its own
                    // ContentManager from game.Services.
                    _game.ChangeState(new Level(_game, _graphicsDevice, _content, _level.LevelNum + 1));
                }else if (selectionNumber == 2)
                {
                    _game.ChangeState(new Level(_game, _graphicsDevice, _content, _level.LevelNum));         
                }
                else
                {
                    _game.ChangeState(new MainMenu(_level.Game, _level.GraphicsDevice, _level.Content));     
                }
                
            }
        }


        /// <summary>
        /// An internal class representing the heads up display of a level.
        /// </summary>
        internal class UI {
            private Button _submitButton;
            private Button _mainMenuButton;
            private Button _resetButton;
            private Button _helpButton;
            private SoundEffect _buttonSound;
            private bool _helpToggle;

            private Level _level;
            private SoundEffect _soundCongrats;
            
            /// <summary>
            /// Constructs a new UI with the given parameters.
            /// </summary>
            /// <param name="level">The level to draw with.</param>
            public UI(Level level) {
                _level = level;
                _helpToggle = false;
                _buttonSound = _level.Content.Load<SoundEffect>("Sounds/buttonClick");
                InitButtons();
            }

            private void InitButtons() {
                _submitButton = new Button(_level.Content.Load<Texture2D>("UI/Button")
                    , _level.Content.Load<SpriteFont>("UI/Font")
                    , 0.7f)
                {
                    Position = new Vector2(1700, 850),
                    Text = "Submit Score",
                    IsEnabled = false
                };
                _submitButton.Click += SubmitButton_Click;

                _mainMenuButton = new Button(_level.Content.Load<Texture2D>("UI/Button"),
                    _level.Content.Load<SpriteFont>("UI/Font"), 0.7f) {
                    Position = new Vector2(1700, 770),
                    Text = "Main Menu"
                };
                _mainMenuButton.Click += MainMenuButton_Click;

                _resetButton = new Button(_level.Content.Load<Texture2D>("UI/Button"), _level.Content.Load<SpriteFont>("UI/Font"), 0.7f) {
                    Position = new Vector2(1560, 770),
                    Text = "Reset Level"
                };
                _resetButton.Click += ResetButton_Click;

                _helpButton = new Button(_level.Content.Load<Texture2D>("UI/Button"),
                    _level.Content.Load<SpriteFont>("UI/Font"),
                    0.7f) {
                    Position = new Vector2(1560, 850),
                    Text = "Help"
                };
                _helpButton.Click += HelpButton_Click;
            }

            private void HelpButton_Click(object sender, EventArgs e) {
                _helpToggle = !_helpToggle;
            }

            private void ResetButton_Click(object sender, EventArgs e) {
                _level.Game.ChangeState(new Level(_level._game, _level._graphicsDevice, _level._content, _level.LevelNum));
            }

            private void MainMenuButton_Click(object sender, EventArgs e) {
                _level.Game.ChangeState(new MainMenu(_level._game, _level._graphicsDevice, _level._content));
            }

            private void SubmitButton_Click(object sender, EventArgs e) {
                _soundCongrats = _level._content.Load<SoundEffect>("Sounds\\mixkit-arcade-game-complete-or-approved-mission-205");
                _soundCongrats.Play();

                LevelScore score = new LevelScore()
                {
                    LevelNum = _level.LevelNum,
                    Score = _level.BudgetRemaining,
                    Rank = _level.CalculateRank()
                };
                _level.Game.PlayerScores.AddOrUpdate(score);
                ScoreManager.Save(_level._game.PlayerScores);


                _level.Game.ChangeState(new EndScreen(_level._game, _level._graphicsDevice, _level._content, _level));
            }

            public void Update(GameTime gameTime, MouseState mouseState) {
                _submitButton.Update(gameTime, mouseState);
                _mainMenuButton.Update(gameTime, mouseState);
                _helpButton.Update(gameTime, mouseState);
                _resetButton.Update(gameTime, mouseState);

                // XOR plays the sound when an odd number of buttons report pressed in the same
                // frame; with two at once it stays silent.
                if (_mainMenuButton.IsPressed ^ _submitButton.IsPressed
                                              ^ _helpButton.IsPressed ^ _resetButton.IsPressed) {
                    _buttonSound.Play();
                }
                // Submitting needs a connected road and a strictly positive remaining budget. A
                // remainder of exactly 0 cannot be submitted.
                _submitButton.IsEnabled = _level.IsComplete && _level.BudgetRemaining > 0;
            }

            /// <summary>
            /// Draws the UI to the screen.
            /// </summary>
            /// <param name="gameTime">The GameTime to draw with.</param>
            /// <param name="spriteBatch">The SpriteBatch to draw with.</param>
            public void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
                _submitButton.Draw(gameTime, spriteBatch);
                _mainMenuButton.Draw(gameTime, spriteBatch);
                _helpButton.Draw(gameTime, spriteBatch);
                _resetButton.Draw(gameTime, spriteBatch);

                if (_helpToggle) {
                    Rectangle background = new Rectangle(460, 280, 1000, 400);
                    spriteBatch.Draw(
                        _level.Content.Load<Texture2D>("UI/HelpBox"), background, Color.White);
                    spriteBatch.DrawString(_level.Content.Load<SpriteFont>("UI/Font"),
                        $"Instructions: Connect the two green squares together with a road\n" +
                        $"Click and drag to build roads, click and drag on existing roads to remove.\n" +
                        $"Empty tiles cost $10 to build roads, water $20, houses $50. \n" +
                        $"You cannot build on mountains\n" +
                        $"Hit the help button again to hide this message",
                        new Vector2(500, 340), Color.Black);
                }

                string budgetText = $"Budget: ${_level.BudgetRemaining}";
                string rankText = $"A: ${_level.ARankCost} B: ${_level.BRankCost} C: ${_level.CRankCost}";

                spriteBatch.DrawString(_level.Font, budgetText,
                    new Vector2(1512, 680), _level.BudgetRemaining > 0 ? Color.Black : Color.Red);
                spriteBatch.DrawString(_level.Font, rankText,
                    new Vector2(1512, 726), Color.Black);
            }
        }
    }
}
