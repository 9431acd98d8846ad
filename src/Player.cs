/*
 * Holds a player's name, chosen mark image and score.
 */
using System.Windows;
using System.Windows.Controls;

namespace TicTacToe
{
    public class Player
    {
        public Image MarkImage { get; set; }
        public string Name { get; set; }
        public int Score { get; set; }

        public Player(Image markImage, string name)
        {
            MarkImage = markImage;
            Name = name;
            Score = 0;
        }

        /// <summary>
        /// Leaves MarkImage null until it is assigned, and Score keeps its default of 0.
        /// </summary>
        public Player(string name)
        {
            Name = name;
        }
    }
}
