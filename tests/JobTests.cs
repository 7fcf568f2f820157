/*
 * Drives whole player jobs through the game's own classes. Play builds and deals a Table, and each
 * test then sends stacks in table.Elements the same mouse calls the game's input would send. It
 * reads the stacks' cards back to check the result. Element 0 is the deck, 1 to 7 the columns, 8
 * to 11 the homes and 12 the spares. removeCards empties what it returns, so a later check on the
 * same stack sees only cards added after that call.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Solitaire.Tests
{
    /// <summary>
    /// One test a job of the game, through its own classes as Game1 joins them.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void StartShufflesAndDeals()
        {
            Table table = Play.Dealt();
            List<Card> all = new List<Card>();
            // Column i is dealt i cards, and removeCards(0) returns them top first, so index 0
            // must be the only face-up card.
            for (int i = 1; i <= 7; i++)
            {
                List<Card> column = table.Elements[i].removeCards(0);
                Assert.Equal(i, column.Count);
                Assert.False(column[0].IsCovered);
                Assert.All(column.Skip(1), c => Assert.True(c.IsCovered));
                all.AddRange(column);
            }
            // After 1+2+...+7 = 28 cards go to the columns, the other 24 stay face down in the
            // deck.
            List<Card> deck = table.Elements[0].removeCards(0);
            Assert.Equal(24, deck.Count);
            Assert.All(deck, c => Assert.True(c.IsCovered));
            all.AddRange(deck);
            // Numbers stay below 100, so Type*100+Number gives each card its own key; 52 distinct
            // keys means no card was dealt twice.
            Assert.Equal(52, all.Select(c => c.Type * 100 + c.Number).Distinct().Count());
        }

        [Fact]
        public void DeckClickDrawsAndRecyclesTheSpares()
        {
            Table table = Play.Dealt();
            Stack deck = table.Elements[0], spares = table.Elements[12];

            // A left click on the deck moves one card face up onto the spares; the card is put
            // straight back so it stays on top.
            deck.MouseLClick(Play.At(10, 10), ref table);
            Card first = spares.removeCards(1)[0];
            Assert.False(first.IsCovered);
            spares.addCard(first);
            // Twenty-three more clicks, 24 in all, leave the deck empty.
            for (int i = 1; i < 24; i++)
                deck.MouseLClick(Play.At(10, 10), ref table);
            Assert.Empty(deck.removeCards(0));

            // A click on the empty deck moves every spare back, and the next click draws the first
            // card again, so the spares return in an order that puts it on top; the other 23 lie
            // face down.
            deck.MouseLClick(Play.At(10, 10), ref table);
            Assert.Empty(spares.removeCards(0));
            deck.MouseLClick(Play.At(10, 10), ref table);
            Assert.Same(first, spares.removeCards(1)[0]);
            List<Card> back = deck.removeCards(0);
            Assert.Equal(23, back.Count);
            Assert.All(back, c => Assert.True(c.IsCovered));
        }

        [Fact]
        public void DeckRightClickPutsTheTopSpareBack()
        {
            Table table = Play.Dealt();
            Stack deck = table.Elements[0], spares = table.Elements[12];

            // The first right-click finds no spare; the draw and second right-click then leave all
            // 24 cards in the deck, its top face down again.
            deck.MouseRClick(Play.At(10, 10), ref table);
            deck.MouseLClick(Play.At(10, 10), ref table);
            deck.MouseRClick(Play.At(10, 10), ref table);

            Assert.Empty(spares.removeCards(0));
            List<Card> cards = deck.removeCards(0);
            Assert.Equal(24, cards.Count);
            Assert.True(cards[0].IsCovered);
        }

        [Fact]
        public void ClickOnTheCoveredTopCardOfAColumnFlipsIt()
        {
            Table table = Play.NewTable();
            Stack higher = table.Elements[2], onTop = table.Elements[3];
            // Both columns hold a covered 5 of type 1 under a covered 9 of type 3.
            foreach (Stack column in new[] { higher, onTop })
            {
                column.addCard(Play.NewCard(1, 5, true));
                column.addCard(Play.NewCard(3, 9, true));
            }

            // A click at y 10 leaves the top card covered, while one at y 60 turns up only the top
            // card, so where the click falls in the column decides whether it counts.
            higher.MouseLClick(Play.At(50, 10), ref table);
            onTop.MouseLClick(Play.At(50, 60), ref table);

            Assert.True(higher.removeCards(1)[0].IsCovered);
            List<Card> cards = onTop.removeCards(0);
            Assert.False(cards[0].IsCovered);
            Assert.True(cards[1].IsCovered);
        }

        [Fact]
        public void HoverBringsTheTopCardOrTheFaceUpRunToTheFront()
        {
            Table table = Play.NewTable();
            Stack spares = table.Elements[12], column = table.Elements[1];
            // A covered 12 lies under a face-up run of 9 and 8.
            Card[] run = { Play.NewCard(1, 12, true), Play.NewCard(1, 9, false), Play.NewCard(3, 8, false) };
            foreach (Card card in run)
                column.addCard(card);
            Card spareTop = Play.NewCard(2, 5, false);
            spares.addCard(Play.NewCard(2, 4, false));
            spares.addCard(spareTop);

            // At rest the depths are 0.5 less 0.01 per card above the bottom, so 0.5, 0.49, 0.48;
            // hovering the run lowers its face-up cards by 0.3 to 0.19 and 0.18, the covered 12
            // keeps 0.5, and the hovered spare top drops from 0.49 to 0.1.
            spares.MouseMove(Play.At(50, 50));
            column.MouseMove(Play.At(50, 30));
            Assert.Equal(0.1f, spareTop.ZLocation);
            Assert.Equal(new[] { 0.5f, 0.19f, 0.18f }, run.Select(c => c.ZLocation));

            // Leaving the spares and hovering at y 5, over the covered card, puts every depth back
            // at rest.
            spares.MouseLeft();
            column.MouseMove(Play.At(50, 5));
            Assert.Equal(0.49f, spareTop.ZLocation);
            Assert.Equal(new[] { 0.5f, 0.49f, 0.48f }, run.Select(c => c.ZLocation));
        }

        [Fact]
        public void DropPlacesALegalRunOrAKingOnAnEmptyColumnAndSendsTheRestBack()
        {
            Table table = Play.NewTable();
            Stack from = table.Elements[1], onto = table.Elements[2], empty = table.Elements[3];
            Stack spares = table.Elements[12], home = table.Elements[8];
            // The 9 of type 1 may go on the 10 of type 4 because MoveIsLegal treats types 1 and 4
            // as differing in colour.
            from.addCard(Play.NewCard(3, 1, true));
            from.addCard(Play.NewCard(1, 9, false));
            from.addCard(Play.NewCard(4, 8, false));
            onto.addCard(Play.NewCard(4, 10, false));
            Card king = Play.NewCard(2, 13, false);
            spares.addCard(king);

            // Hovering at y 30 selects the whole face-up run, so the 9 and the 8 travel together.
            from.MouseMove(Play.At(50, 30));
            Play.DragAndDrop(table, from, onto);
            // A home refuses a king, so the king animates back to the spares and must settle
            // before the next drag puts it on the empty column.
            spares.MouseMove(Play.At(50, 50));
            Play.DragAndDrop(table, spares, home);
            Assert.True(king.NeedsMoving());
            Play.Animate(table, 40);
            Assert.False(king.NeedsMoving());
            Play.DragAndDrop(table, spares, empty);

            // These removeCards(0) calls empty the stacks, so the checks below see only the cards
            // added afterwards.
            Assert.Equal(new[] { 8, 9, 10 }, onto.removeCards(0).Select(c => c.Number));
            Assert.Single(from.removeCards(0));
            Assert.Same(king, empty.removeCards(1)[0]);

            // A release with no destination lets the 7 settle back within two frames; a 7 of type
            // 2 on an 8 of type 1 is the same colour pair, so the next drop is refused.
            Card seven = Play.NewCard(2, 7, false);
            from.addCard(seven);
            onto.addCard(Play.NewCard(1, 8, false));
            Play.Animate(table, 5);
            from.MouseMove(Play.At(50, 10));
            Play.DragAndDrop(table, from, null);
            Play.Animate(table, 2);
            Assert.False(seven.NeedsMoving());
            from.MouseMove(Play.At(50, 10));
            Play.DragAndDrop(table, from, onto);
            // After the refused drop, each stack keeps only its one card.
            Assert.Single(onto.removeCards(0));
            Assert.Single(from.removeCards(0));
        }

        [Fact]
        public void RightClickSendsAnAceAndThenItsSuitHome()
        {
            // Column 1 gets a 2 of type 4 under an ace of type 2, and the spares a 3 under a 2 of
            // type 2.
            Table table = Play.Dealt();
            Stack column = table.Elements[1], spares = table.Elements[12];
            column.removeCards(0);
            spares.removeCards(0);
            column.addCard(Play.NewCard(4, 2, false));
            column.addCard(Play.NewCard(2, 1, false));
            spares.addCard(Play.NewCard(2, 3, false));
            spares.addCard(Play.NewCard(2, 2, false));

            // The first right-click sends the ace to home 8, the second finds no ace of type 4 and
            // leaves the 2, and the spares then send their 2 and their 3 after the ace.
            column.MouseRClick(Play.At(50, 50), ref table);
            column.MouseRClick(Play.At(50, 50), ref table);
            spares.MouseRClick(Play.At(50, 50), ref table);
            spares.MouseRClick(Play.At(50, 50), ref table);

            Home home = (Home)table.Elements[8];
            Assert.Equal(3, home.TopNumber);
            Assert.Equal(2, home.Type);
            // A TopNumber of -1 shows that the second home is still empty.
            Assert.Equal(-1, ((Home)table.Elements[9]).TopNumber);
            Assert.Equal(4, column.removeCards(1)[0].Type);
        }

        [Fact]
        public void SendingAllCardsHomeWinsAndTheCardsFlyAtRandom()
        {
            Table table = Play.Dealt();
            Stack spares = table.Elements[12];
            // Ranks run in the outer loop, so all four aces reach a home before any 2 arrives.
            for (int number = 1; number <= 13; number++)
                for (int type = 1; type <= 4; type++)
                {
                    spares.addCard(Play.NewCard(type, number, false));
                    spares.MouseRClick(Play.At(50, 50), ref table);
                }
            List<Card> homes = Play.HomeCards(table);
            Assert.Equal(52, homes.Count);

            // The 52 home cards are enough to win even with the dealt cards still out, and a
            // thousand full Updates give the win time to set home cards moving.
            Play.Run(table, 1000);
            Assert.Contains(homes, c => c.NeedsMoving());
        }

        [Fact]
        public void ResetGameDisposesTheTableAndRaisesDisposed()
        {
            Table table = Play.Dealt();
            object disposed = null;
            // The handler keeps the sender so the test can check that the table itself raised
            // Disposed.
            table.Disposed += (sender, e) => disposed = sender;

            table.ResetGame();

            Assert.Same(table, disposed);
        }

        [Fact]
        public void AnimationMovesQueuedCardsOneAtATimeInTheirDuration()
        {
            AnimationManager aniManager = new AnimationManager();
            Stack target = new Stack(new Vector2(400, 300), new Vector2(0, 25));
            Card first = Play.NewCard(1, 1, false), second = Play.NewCard(1, 2, false);
            // Each card is queued with a duration of 4 updates.
            target.addCard(first, ref aniManager, 4);
            target.addCard(second, ref aniManager, 4);

            // After four updates the first card is in place while the second still moves; it needs
            // five more, nine in all, so it starts only once the first is done.
            for (int i = 0; i < 4; i++)
                aniManager.Update(Play.Frame);
            Assert.False(first.NeedsMoving());
            Assert.True(second.NeedsMoving());
            for (int i = 0; i < 4; i++)
                aniManager.Update(Play.Frame);
            Assert.True(second.NeedsMoving());
            aniManager.Update(Play.Frame);
            Assert.False(second.NeedsMoving());
        }
    }
}
