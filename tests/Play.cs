using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Solitaire.Tests
{
    /// <summary>
    /// Builds tables as Game1 does and makes the player's acts through the calls MouseManager makes.
    /// </summary>
    static class Play
    {
        public static readonly GameTime Frame = new GameTime();

        /// <summary>A table with its 52 cards loaded as Table.LoadContent loads them, not yet dealt.</summary>
        public static Table NewTable()
        {
            Table table = new Table(new Game1());
            for (int i = 1; i <= 4; i++)
                for (int j = 1; j <= 13; j++)
                    ((Deck)table.Elements[0]).InitCard(i, j, null, null);
            return table;
        }

        /// <summary>A table after its first Update, which shuffles and deals.</summary>
        public static Table Dealt()
        {
            Table table = NewTable();
            table.Update(Frame);
            return table;
        }

        /// <summary>A loose card, made through Deck.InitCard.</summary>
        public static Card NewCard(int type, int number, bool covered)
        {
            Deck source = new Deck(Vector2.Zero, Vector2.Zero);
            source.InitCard(type, number, null, null);
            Card card = source.removeCards(1)[0];
            card.IsCovered = covered;
            return card;
        }

        /// <summary>A mouse state at a position relative to the stack, as MouseManager passes it.</summary>
        public static MouseState At(int x, int y)
        {
            return new MouseState(x, y, 0, ButtonState.Released, ButtonState.Released, ButtonState.Released,
                ButtonState.Released, ButtonState.Released);
        }

        /// <summary>Drags the stack's selection to a point and releases it over destStack, as MouseManager does.</summary>
        public static void DragAndDrop(Table table, Stack source, Stack destStack)
        {
            source.MouseDrag(At(600, 600), ref table);
            if (destStack != null)
                source.MouseReleased(At(600, 600), ref table, destStack);
            source.MouseReleased(At(600, 600), ref table, null);
        }

        public static void Animate(Table table, int frames)
        {
            for (int i = 0; i < frames; i++)
                table.aniManager.Update(Frame);
        }

        /// <summary>Runs the table's whole Update, as the game does once a frame.</summary>
        public static void Run(Table table, int frames)
        {
            for (int i = 0; i < frames; i++)
                table.Update(Frame);
        }

        /// <summary>The cards of the four homes, Elements 8 to 11.</summary>
        public static List<Card> HomeCards(Table table)
        {
            return Enumerable.Range(8, 4).SelectMany(i => ((Home)table.Elements[i]).ReturnCards()).ToList();
        }
    }
}
