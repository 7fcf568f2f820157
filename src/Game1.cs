using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Reflection;

namespace Solitaire
{
    /// <summary>
    /// Launches the XNA Framework and contains the game's settings.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;         //Graphics device for drawing game objects.
        SpriteBatch spriteBatch;                //SpriteBatch object to draw the sprites.
        Table gameTable;                        //The table object whichi contains all Stacks and Cards.

        SpriteFont Legal;                       //A sprite for the legal text.
        Texture2D separator;                    //The texture for the UI separator.
        static Vector2 FONT_POS = new Vector2(10, 753);

        /// <summary>
        /// Game1 Constructor.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Initialize the game's settings.
        /// </summary>
        protected override void Initialize()
        {
            //Initialize window settings
            graphics.PreferredBackBufferWidth = 1024;
            // Table draws the background at 1024 by 768 and the footer at Y 752, so these sizes
            // must match.
            graphics.PreferredBackBufferHeight = 768;
            graphics.PreferMultiSampling = true;
            graphics.SynchronizeWithVerticalRetrace = true;
            graphics.IsFullScreen = false;
            graphics.PreparingDeviceSettings += new EventHandler<PreparingDeviceSettingsEventArgs>
                (graphics_PreparingDeviceSettings);
            graphics.ApplyChanges();

            Window.Title = "LANSALIX Solitaire";

            gameTable = new Table(this);
            // F5 disposes the Table; this handler builds the next one, so each new Table needs the
            // handler too.
            gameTable.Disposed += new EventHandler(ResetGame);
            Components.Add(gameTable);
            this.IsMouseVisible = true;
            base.Initialize();
        }

        /// <summary>
        /// Resets the game by creating a new instance of the Table object.
        /// </summary>
        private void ResetGame(object sender, EventArgs e)
        {
            // Clear drops the disposed table before the new one is added, leaving one Table
            // component.
            Components.Clear();
            gameTable = new Table(this);
            gameTable.Disposed += new EventHandler(ResetGame);
            Components.Add(gameTable);
        }

        /// <summary>
        /// Setup the graphics device settings, such as anti-analising.
        /// </summary>
        private void graphics_PreparingDeviceSettings(object sender, PreparingDeviceSettingsEventArgs e)
        {
            PresentationParameters pp = e.GraphicsDeviceInformation.PresentationParameters;
            // Four-sample multisampling here matches PreferMultiSampling above.
            pp.MultiSampleCount = 4;
        }

        /// <summary>
        /// Loads all content for the game so far, in this case the spirteBatch.
        /// </summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            separator = Content.Load<Texture2D>("separator");
            Legal = Content.Load<SpriteFont>("Tahoma");
        }

        /// <summary>
        /// Unloads all the content for the game. Not applicable.
        /// </summary>
        protected override void UnloadContent(){}

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            //display the bottom text.
            string str = "LANSALIX Solitaire, Version ";
            str += (this.GetType().Assembly.GetName().Version.Major).ToString() + "." +
                (this.GetType().Assembly.GetName().Version.Minor).ToString();
            str += "               Press F5 to start a new game.";
            str += "                                                       © 2010 LANSALIX Studios.";
            str += " Website: www.cardgames.example  Email: info@cardgames.example";
            // base.Draw runs first so the table is drawn under the footer batch.
            base.Draw(gameTime);
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            // The separator strip is 16 px high from Y 752, the bottom of the 768 px back buffer.
            spriteBatch.Draw(separator, new Rectangle(0, 752, 1024, 16), new Color(Color.White, 120));
            spriteBatch.DrawString(Legal, str, FONT_POS, Color.Black);
            spriteBatch.End();
        }
    }
}
