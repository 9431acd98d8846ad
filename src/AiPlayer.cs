using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TicTacToe
{
    /// <summary>
    /// Computer opponent. ExcludeCells holds board indexes 0–8 already taken, so that easy moves
    /// never pick a used cell.
    /// </summary>
    public class AiPlayer : Player
    {
        public string? Difficulty { get; set; }

        private Random random;
        private int[] cells;
        public List<int>? ExcludeCells;
        private readonly int[,] winningCombinations = { { 0, 1, 2 }, { 3, 4, 5 }, { 6, 7, 8 }, { 0, 3, 6 }, { 1, 4, 7 }, { 2, 5, 8 }, { 0, 4, 8 }, { 2, 4, 6 } };
        private List<int> corners = new() { 0, 2, 6, 8 };

        public AiPlayer(string name, string difficulty)
            : base(name)
        {
            random = new Random();
            // Only this array's length, nine, is read, to tell when every cell index has been
            // excluded.
            cells = new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1 };
            ExcludeCells = new List<int>();

            Difficulty = difficulty;

            // Difficulty must be non-empty. For example, name "Bot" with difficulty "medium" gives
            // "Bot Medium".
            Name = $"{name} {char.ToUpper(difficulty[0])}{Difficulty.Substring(1)}";
        }

        /// <summary>
        /// At least one of the first six buttons must be enabled, or the retry loop never ends.
        /// </summary>
        public Button? SelectMark(Button[] btnMarks)
        {
            int index;
            int[] buttonStats = new int[6];

            for (int i = 0; i < buttonStats.Length; i++)
            {
                if(btnMarks[i].IsEnabled == false)
                {
                    buttonStats[i] = 1;
                }
            }

            do
            {
                index = random.Next(buttonStats.Length);
            }
            while (buttonStats[index] == 1); 

            return btnMarks[index];
        }


        public Button? MakeMoveEasy(Button[] btnCells)
        {
            int index;
            // Once all nine indexes are excluded, there is no free cell, so null is returned
            // instead of looping forever.
            if (ExcludeCells!.Count != cells.Length)
            {
                do
                {
                    index = random.Next(0, 9);
                } while (ExcludeCells.Contains(index));

                // Recorded so that later picks skip it; Game also adds the human's cells here.
                ExcludeCells.Add(index);
                return btnCells[index];
            }
            return null;
        }

        public Button? MakeMoveMedium(Button[] btnCells, Image[] cellImages)
        {
            return checker(btnCells, cellImages);
        }

        /// <summary>
        /// Order matters: complete an own line first, then block the opponent, then try a free
        /// corner, and only then pick at random. Relies on empty cells being enabled and filled
        /// cells disabled.
        /// </summary>
        private Button? checker(Button[] btnCells, Image[] cellImages)
        {
            Debug.WriteLine(MarkImage!.Source);
            Button? potentialMove = null;
            int cellIndex;
            List<int> cornerIndexes;

            for (int j = 0; j < winningCombinations.GetLength(0); j++)
            {
                int ownMarksCount = 0;
                potentialMove = null;

                for (int k = 0; k < 3; k++)
                {
                    cellIndex = winningCombinations[j, k];

                    // Check if the cell is occupied by the computer
                    if (!btnCells[cellIndex].IsEnabled && cellImages[cellIndex].Source == MarkImage.Source)
                    {
                        ownMarksCount++;
                    }
                    // Check if in the line of the row column or diagonal if the cell is empty
                    else if (btnCells[cellIndex].IsEnabled)
                    {
                        potentialMove = btnCells[cellIndex];  // Found potential cell
                    }
                }

                // A line has three cells, so two own marks plus an empty cell means this move
                // completes it.
                if (ownMarksCount >= 2 && potentialMove != null)
                {
                    ExcludeCells!.Add(Array.IndexOf(btnCells, potentialMove));
                    return potentialMove;  // If 2 cells are occupies and the one remaining is empty, make a move
                }

            }

            // Any disabled cell not showing the bot's mark counts as the opponent's.
            for (int j = 0; j < winningCombinations.GetLength(0); j++)
            {
                int opponentMarksCount = 0;
                potentialMove = null;

                for (int k = 0; k < 3; k++)
                {
                    cellIndex = winningCombinations[j, k];

                    // Check if a cell is occupied by the opponent
                    if (!btnCells[cellIndex].IsEnabled && !(cellImages[cellIndex].Source == MarkImage.Source))
                    {
                        opponentMarksCount++;
                    }
                    // Check if in the line of the row column or diagonal if the cell is empty
                    else if (btnCells[cellIndex].IsEnabled)
                    {
                        potentialMove = btnCells[cellIndex];  // Found potential cell
                    }
                }

                if (opponentMarksCount >= 2 && potentialMove != null)
                {
                    ExcludeCells!.Add(Array.IndexOf(btnCells, potentialMove));
                    return potentialMove;  // If 2 cells are occupies and the one remaining is empty, make a move
                }

            }

            // If no winning or blocking moves, prefer to move to one of the corners
            cornerIndexes = new List<int>(corners);
            // Draws from 0 up to the largest corner still listed. A draw that is not a corner,
            // such as 5, is discarded and redrawn. A drawn corner is removed whether it was free
            // or not, so the loop stops after every corner is tried.
            do
            {
                cellIndex = -1;
                if (cornerIndexes.Any())
                    cellIndex = random.Next(cornerIndexes.Max() + 1);

                if (cornerIndexes.Contains(cellIndex))
                {
                    potentialMove = btnCells[cellIndex];
                    if (potentialMove.IsEnabled) { ExcludeCells!.Add(cellIndex); return potentialMove; }
                }
                cornerIndexes.Remove(cellIndex);

            } while (cornerIndexes.Count > 0);


            // If all worst case scenario happened, make easy move
            return MakeMoveEasy(btnCells);
        }

        /// <summary>
        /// Walks up the visual tree from the image. Returns null if no Button ancestor exists.
        /// </summary>
        public static Button? GetParentButton(Image image)
        {
            DependencyObject parent = VisualTreeHelper.GetParent(image);

            // Traverse until we reach the Button
            while (parent != null && !(parent is Button))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }

            return parent as Button;  // Return the parent button if found
        }
    }
}
