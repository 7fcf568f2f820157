/*
 * Checks the rules the jobs rest on: which card may go onto which, how homes fill, when the game
 * is won, how removeCards picks cards and how a stack's rectangle grows. Each test builds its own
 * table or stack through Play and asserts on the result.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

namespace Solitaire.Tests
{
    /// <summary>
    /// The rules and stack operations that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void MoveIsLegalWantsOneRankLowerOfTheOtherColourOrAKingOnEmpty()
        {
            Table table = Play.NewTable();
            // Types 1 and 2 form one colour pair and types 3 and 4 the other: a 7 of type 3 may go
            // on an 8 of type 1, but a 7 of type 2 may not.
            Card eightOf1 = Play.NewCard(1, 8, false), eightOf3 = Play.NewCard(3, 8, false);

            Assert.True(table.MoveIsLegal(Play.NewCard(3, 7, false), eightOf1));
            Assert.True(table.MoveIsLegal(Play.NewCard(2, 7, false), eightOf3));
            Assert.False(table.MoveIsLegal(Play.NewCard(2, 7, false), eightOf1));
            Assert.False(table.MoveIsLegal(Play.NewCard(4, 7, false), eightOf3));
            // The rank must be exactly one lower, so 6 and 9 both fail, and a null destination (an
            // empty column) takes only a 13.
            Assert.False(table.MoveIsLegal(Play.NewCard(3, 6, false), eightOf1));
            Assert.False(table.MoveIsLegal(Play.NewCard(3, 9, false), eightOf1));
            Assert.True(table.MoveIsLegal(Play.NewCard(1, 13, false), null));
            Assert.False(table.MoveIsLegal(Play.NewCard(1, 12, false), null));
        }

        [Fact]
        public void SendHomeFillsTheFirstEmptyHomeWithAnAceAndFollowsEachSuit()
        {
            Table table = Play.Dealt();
            // A 2 fails while no ace is home; the ace of type 3 takes home 8 and the ace of type 1
            // the next empty home, 9, which needs a 2 before a 3, and a 2 of type 4 fails without
            // its ace.
            Assert.False(table.SendHome(Play.NewCard(1, 2, false)));
            Assert.True(table.SendHome(Play.NewCard(3, 1, false)));
            Assert.True(table.SendHome(Play.NewCard(1, 1, false)));
            Assert.False(table.SendHome(Play.NewCard(1, 3, false)));
            Assert.True(table.SendHome(Play.NewCard(1, 2, false)));
            Assert.False(table.SendHome(Play.NewCard(4, 2, false)));

            Home first = (Home)table.Elements[8], second = (Home)table.Elements[9];
            Assert.Equal(new[] { 3, 1 }, new[] { first.Type, first.TopNumber });
            Assert.Equal(new[] { 1, 2 }, new[] { second.Type, second.TopNumber });
        }

        [Fact]
        public void CheckWinWaitsForAKingOnEveryHome()
        {
            Table table = Play.Dealt();
            // Every card except the 13 of type 4 goes home, 51 in all, so no home card may start
            // moving.
            for (int type = 1; type <= 4; type++)
                for (int number = 1; number <= (type == 4 ? 12 : 13); number++)
                    table.SendHome(Play.NewCard(type, number, false));

            Play.Run(table, 1000);

            Assert.DoesNotContain(Play.HomeCards(table), c => c.NeedsMoving());
        }

        [Fact]
        public void RemoveCardsTakesTheTopCardsOrAllTopFirstAndNoneFromEmpty()
        {
            Stack stack = new Stack(Vector2.Zero, new Vector2(0.5f, 0.5f));
            for (int number = 1; number <= 4; number++)
                stack.addCard(Play.NewCard(1, number, false));

            // removeCards(n) takes the top n cards, top first; 0 takes all that remain, and an
            // empty stack gives an empty list for both 0 and 1.
            Assert.Equal(4, stack.removeCards(1)[0].Number);
            Assert.Equal(new[] { 3, 2 }, stack.removeCards(2).Select(c => c.Number));
            Assert.Equal(new[] { 1 }, stack.removeCards(0).Select(c => c.Number));
            Assert.Empty(stack.removeCards(0));
            Assert.Empty(stack.removeCards(1));
        }

        [Fact]
        public void GetRectCoversTheCardsAroundTheStackCentre()
        {
            Table table = Play.NewTable();
            Stack column = table.Elements[2];
            // Three cards grow only the height, from 125 to 200, while the corner and width stay
            // the same.
            Assert.Equal(new Rectangle(190, 200, 100, 125), column.GetRect());
            column.addCard(Play.NewCard(1, 5, false));
            column.addCard(Play.NewCard(1, 4, false));
            column.addCard(Play.NewCard(1, 3, false));
            Assert.Equal(new Rectangle(190, 200, 100, 200), column.GetRect());
            Assert.Equal(new Rectangle(50, 25, 100, 150), table.Elements[0].GetRect());
        }
    }
}
