namespace Solitaire
{
    class MouseManager
    {
        Microsoft.Xna.Framework.Input.MouseState currentMS;
        Microsoft.Xna.Framework.Input.MouseState previousMS;
        Microsoft.Xna.Framework.Rectangle currentArea = new Microsoft.Xna.Framework.Rectangle();
        Stack currentStack = new Stack();
        bool dragging;
        Microsoft.Xna.Framework.Vector2 lastClick = new Microsoft.Xna.Framework.Vector2();

        public MouseManager() {
            currentMS = Microsoft.Xna.Framework.Input.Mouse.GetState();
            previousMS = currentMS;
        }

        /// <summary>
        /// Updates the state of the current mouse action (i.e Left Click, Right Click, Mouse Drag etc.)
        /// </summary>
        /// <param name="table">The Table that the mouse actions are being applied to</param>
        /// <param name="gameTime"></param>
        public void Update(Table table,Microsoft.Xna.Framework.GameTime gameTime) {
            currentMS = Microsoft.Xna.Framework.Input.Mouse.GetState();
            // Distance from the last left press; a held button counts as a drag only once the
            // pointer has moved more than 15 pixels from it, e.g. a press at (100,100) starts
            // dragging at (112,110) but not at (109,110).
            float dc=Microsoft.Xna.Framework.Vector2.Distance(lastClick,new Microsoft.Xna.Framework.Vector2(currentMS.X,currentMS.Y));
            // A fresh press is tested first, so the first frame of any left press is always a
            // click and never a drag; lastClick is only set here.
            if (currentMS.LeftButton == Microsoft.Xna.Framework.Input.ButtonState.Pressed && previousMS.LeftButton == Microsoft.Xna.Framework.Input.ButtonState.Released)
            {
                MouseLDown(currentMS, table);
                lastClick=new Microsoft.Xna.Framework.Vector2(currentMS.X,currentMS.Y);
            }
            else if (currentMS.LeftButton == Microsoft.Xna.Framework.Input.ButtonState.Pressed&&dc>15f) {
                MouseDrag(currentMS, table);
                dragging = true;
            } else if (previousMS.LeftButton == Microsoft.Xna.Framework.Input.ButtonState.Pressed && currentMS.LeftButton == Microsoft.Xna.Framework.Input.ButtonState.Released&&dragging) {
                dragging = false;
                MouseReleased(currentMS, table);
            }
            else if (currentMS.RightButton == Microsoft.Xna.Framework.Input.ButtonState.Pressed && previousMS.RightButton == Microsoft.Xna.Framework.Input.ButtonState.Released)
                MouseRDown(currentMS, table);
            else
                MouseMove(currentMS, table);
            // Saved after handling so the next frame can detect press and release edges.
            previousMS = currentMS;
        }
        /// <summary>
        /// Generalised method to detect mouse release events, and provide for them
        /// </summary>
        /// <param name="currentMS">The state of the mouse at the time it was released</param>
        /// <param name="table">The table that the mouse action is being applied to</param>
        private void MouseReleased(Microsoft.Xna.Framework.Input.MouseState currentMS, Table table) {
            Stack destination = new Stack();
            // Only elements 1 to 11 are tested as drop targets, so element 0 and any element past
            // index 11 can never receive a drop.
            for (int i = 1; i < 12; i++) {
                if (table.Elements[i].GetRect().Contains(currentMS.X, currentMS.Y)) {
                    destination = table.Elements[i];
                    currentStack.MouseReleased(currentMS,ref table, destination);
                    break;
                }

            }
            // Runs after the loop whether or not a target was found, so a successful drop is
            // followed by a second call with a null destination.
            currentStack.MouseReleased(currentMS,ref table, null);
        }
        /// <summary>
        /// Generalised method to detect mouse drag events, and provide for them
        /// </summary>
        /// <param name="currentMS">The state of the mouse at the time of the occurence</param>
        /// <param name="table">The table that the mouse action is being applied to</param>
        private void MouseDrag(Microsoft.Xna.Framework.Input.MouseState currentMS, Table table) {
        // Element 0 of the table never starts a drag.
        if(table.Elements.IndexOf(currentStack)!=0)
                currentStack.MouseDrag(currentMS, ref table);
        }
        /// <summary>
        /// Generalised method to detect right click mouse events, and provide for them
        /// </summary>
        /// <param name="currentMS">The state of the mouse at the time of the occurence</param>
        /// <param name="table">The table that the mouse action is being applied to</param>
        private void MouseRDown(Microsoft.Xna.Framework.Input.MouseState currentMS, Table table)
        {
            // Checking the cached area first avoids scanning every stack while the pointer stays
            // over the same one.
            if (currentArea.Contains(currentMS.X, currentMS.Y)) {
                // Coordinates are rebased so the stack receives positions relative to its own
                // top-left corner, e.g. a click at (320,240) on a stack at (300,200) arrives as
                // (20,40).
                currentStack.MouseRClick(new Microsoft.Xna.Framework.Input.MouseState(
                    currentMS.X-currentArea.Left,
                    currentMS.Y-currentArea.Top,
                    currentMS.ScrollWheelValue,
                currentMS.LeftButton,
                currentMS.MiddleButton,
                currentMS.RightButton,
                currentMS.XButton1,
                currentMS.XButton2),ref table);
                return ;
            }
            // The first stack whose rectangle contains the point wins, so overlapping rectangles
            // resolve by list order; a click over empty table changes nothing.
            foreach (Stack item in table.Elements) {
                if(item.GetRect().Contains(currentMS.X,currentMS.Y)){
                    currentArea=item.GetRect();
                    item.MouseRClick(new Microsoft.Xna.Framework.Input.MouseState(
                    currentMS.X-currentArea.Left,
                    currentMS.Y-currentArea.Top,
                    currentMS.ScrollWheelValue,
                    currentMS.LeftButton,
                    currentMS.MiddleButton,
                    currentMS.RightButton,
                    currentMS.XButton1,
                    currentMS.XButton2),ref table);
                    currentStack=item;
                    break;
                }
            }
        }
        /// <summary>
        /// Generalised method to detect left click mouse events, and provide for them
        /// </summary>
        /// <param name="currentMS">The state of the mouse at the time of the occurence</param>
        /// <param name="table">The table that the mouse action is being applied to</param>
        private void MouseLDown(Microsoft.Xna.Framework.Input.MouseState currentMS, Table table) {
            
            if (currentArea.Contains(currentMS.X, currentMS.Y)) {
                currentStack.MouseLClick(new Microsoft.Xna.Framework.Input.MouseState(
                currentMS.X-currentArea.Left,
                currentMS.Y-currentArea.Top,
                currentMS.ScrollWheelValue,
                currentMS.LeftButton,
                currentMS.MiddleButton,
                currentMS.RightButton,
                currentMS.XButton1,
                currentMS.XButton2),ref table);
            }
            else {
            foreach (Stack item in table.Elements) {
                if(item.GetRect().Contains(currentMS.X,currentMS.Y)){
                    // The area and current stack are replaced only when a stack is hit, so a miss
                    // leaves the previous stack selected.
                    currentArea=item.GetRect();
                    item.MouseLClick(new Microsoft.Xna.Framework.Input.MouseState(
                    currentMS.X-currentArea.Left,
                    currentMS.Y-currentArea.Top,
                    currentMS.ScrollWheelValue,
                    currentMS.LeftButton,
                    currentMS.MiddleButton,
                    currentMS.RightButton,
                    currentMS.XButton1,
                    currentMS.XButton2),ref table);
                    currentStack=item;
                    break;
                }
            }
            }
        }
        /// <summary>
        /// Generalised method to detect mouse move events. Mouse events are only fired upon movement within a single card stack, as opposed to having an execution per movement of the mouse.
        /// </summary>
        /// <param name="currentMS">The state of the mouse at the time of the occurence</param>
        /// <param name="table">The table that the mouse action is being applied to</param>
        private void MouseMove(Microsoft.Xna.Framework.Input.MouseState currentMS, Table table) {
            if (currentArea.Contains(currentMS.X, currentMS.Y)) {
                currentStack.MouseMove(new Microsoft.Xna.Framework.Input.MouseState(
                currentMS.X-currentArea.Left,
                currentMS.Y-currentArea.Top,
                currentMS.ScrollWheelValue,
                currentMS.LeftButton,
                currentMS.MiddleButton,
                currentMS.RightButton,
                currentMS.XButton1,
                currentMS.XButton2));
            }
            else {
                // Notified before the scan, so the old stack hears it has been left even when the
                // pointer is now over no stack at all.
                currentStack.MouseLeft();
                foreach (Stack item in table.Elements) {
                    if(item.GetRect().Contains(currentMS.X,currentMS.Y)){
                        currentArea=item.GetRect();
                    item.MouseMove(new Microsoft.Xna.Framework.Input.MouseState(
                    currentMS.X-currentArea.Left,
                    currentMS.Y-currentArea.Top,
                    currentMS.ScrollWheelValue,
                    currentMS.LeftButton,
                    currentMS.MiddleButton,
                    currentMS.RightButton,
                    currentMS.XButton1,
                    currentMS.XButton2));
                        currentStack=item;
                        break;
                    }
                }
            }
        }

        
    }
}
