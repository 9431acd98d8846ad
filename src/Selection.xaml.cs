/*
 * Mark-selection page: each shape button previews its image and keeps it as the pending choice,
 * and Select commits it. In mode 0, player 1 commits first, which disables that shape and unlocks
 * player 2's name box, and player 2's commit starts a Game. In any other mode, player 2 is the
 * AiPlayer built in the constructor: after player 1 commits, the bot picks a mark, the page pauses
 * so the choice can be seen, and then it navigates to the Game. Whether a preview goes to player 1
 * or player 2 depends only on whether Player1Mark is still null.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace TicTacToe
{
    /// <summary>
    /// Interaction logic for Selection.xaml
    /// </summary>
    public partial class Selection : Page
    {
        private MainWindow mainWindow;
        /// <summary>
        /// Button of the pending mark; it is disabled when its player commits, so player 2 cannot
        /// click the same shape.
        /// </summary>
        private Button selectedBtnMark;
        /// <summary>
        /// All six shape buttons, handed to the bot for its choice and toggled together by
        /// disable_Buttons and enable_Buttons.
        /// </summary>
        private Button[] btnMarks;
        /// <summary>
        /// Pending mark from the last shape click; cleared after every Select, so a shape must be
        /// clicked again before the next commit.
        /// </summary>
        private Image tempMark { get; set; }

        public Image Player1Mark { get; set; }
        public Image Player2Mark { get; set; }
        public Player Player1 { get; set; }
        public Player Player2 { get; set; }
        public AiPlayer Bot { get; set; }
        /// <summary>
        /// 0 means two human players; 1 also creates the bot.
        /// </summary>
        private int mode { get; set; }

        private string difficulty { get; set; }
        /// <summary>
        /// Mode 1 builds the bot with the given difficulty and shows its name in player 2's box;
        /// otherwise the difficulty is only stored.
        /// </summary>
        public Selection(int mode = 0, string difficulty = "none")
        {
            InitializeComponent();
            mainWindow = (MainWindow)Application.Current.MainWindow;
            this.mode = mode;
            btnMarks = [btnX, btnO, btnSquare, btnDiamond, btnStar, btnTriangle];
            Player1 = null;
            Player2 = null;

            this.difficulty = difficulty;

            if (mode == 1)
            {
                Bot = new AiPlayer("Bot", difficulty);
                txtBoxPlayer2.Text = Bot.Name;
            }
        }

        /// <summary>
        /// Every shape handler follows this pattern: store the image as pending, preview it for
        /// whoever is selecting, and remember its button. Clicking another shape before Select
        /// overwrites all three.
        /// </summary>
        private void Click_X(object sender, RoutedEventArgs e)
        {
            tempMark = markX;
            if (Player1Mark == null)
            {
                player1MarkDisplay.Source = markX.Source;
            }
            else
            {
                player2MarkDisplay.Source = markX.Source;
            }
            selectedBtnMark = btnX;
        }

        private void Click_O(object sender, RoutedEventArgs e)
        {
            tempMark = markO;
            if (Player1Mark == null)
            {
                player1MarkDisplay.Source = markO.Source;
            }
            else
            {
                player2MarkDisplay.Source = markO.Source;
            }
            selectedBtnMark = btnO;
        }

        private void Click_Square(object sender, RoutedEventArgs e)
        {
            tempMark = markSquare;
            if (Player1Mark == null)
            {
                player1MarkDisplay.Source = markSquare.Source;
            }
            else
            {
                player2MarkDisplay.Source = markSquare.Source;
            }
            selectedBtnMark = btnSquare;
        }

        private void Click_Diamond(object sender, RoutedEventArgs e)
        {
            tempMark = markDiamond;
            if (Player1Mark == null)
            {
                player1MarkDisplay.Source = markDiamond.Source;
            }
            else
            {
                player2MarkDisplay.Source = markDiamond.Source;
            }
            selectedBtnMark = btnDiamond;
        }

        private void Click_Star(object sender, RoutedEventArgs e)
        {
            tempMark = markStar;
            if (Player1Mark == null)
            {
                player1MarkDisplay.Source = markStar.Source;
            }
            else
            {
                player2MarkDisplay.Source = markStar.Source;
            }
            selectedBtnMark = btnStar;
        }

        private void Click_Triangle(object sender, RoutedEventArgs e)
        {
            tempMark = markTriangle;
            if (Player1Mark == null)
            {
                player1MarkDisplay.Source = markTriangle.Source;
            }
            else
            {
                player2MarkDisplay.Source = markTriangle.Source;
            }
            selectedBtnMark = btnTriangle;
        }

        private void Click_Select(object sender, RoutedEventArgs e)
        {
            if (mode == 0) { player_Mode(); }
            else { bot_Mode(); }
            // Cleared for both modes, so after player 1 commits, Select only warns until player 2
            // clicks a shape.
            tempMark = null;
        }

        private void player_Mode()
        {
            // Without a pending mark nothing changes and only a warning is shown.
            if (tempMark != null)
            {
                // A null Player1Mark is what makes this player 1's turn; the same test steers the
                // shape previews.
                if (Player1Mark == null)
                {
                    Player1Mark = tempMark;
                    // The name is read at commit time; the box is disabled right after, so it can
                    // no longer be edited.
                    Player1 = new Player(Player1Mark, txtBoxPlayer1.Text);
                    lblPlayer1.IsEnabled = false;
                    txtBoxPlayer1.IsEnabled = false;

                    lblPlayer2.IsEnabled = true;
                    txtBoxPlayer2.IsEnabled = true;

                    if (selectedBtnMark != null)
                        selectedBtnMark.IsEnabled = false;
                    selectedBtnMark = null;

                    lblSelecting.Content = "Player 2 Selecting...";
                }
                else
                {
                    Player2Mark = tempMark;
                    // Player 2's name is read now, and the Game receives both Player objects with
                    // their image controls.
                    Player2 = new Player(Player2Mark, txtBoxPlayer2.Text);
                    mainWindow.MainFrame.Navigate(new Game(Player1, Player2));
                }
            }
            else
            {
                MessageBox.Show("Choose a shape to play", "Select mark", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// async void lets the delays yield to the UI thread instead of freezing the window;
        /// Click_Select resumes and clears tempMark as soon as the first await is reached.
        /// </summary>
        private async void bot_Mode()
        {
            if (tempMark != null)
            {
                Player1Mark = tempMark;
                Player1 = new Player(Player1Mark, txtBoxPlayer1.Text);
                lblPlayer1.IsEnabled = false;
                txtBoxPlayer1.IsEnabled = false;

                if (selectedBtnMark != null)
                    selectedBtnMark.IsEnabled = false;
                selectedBtnMark = null;

                // Back and Select are disabled so the user cannot leave or commit again while the
                // bot chooses and the delays run.
                this.btnBack.IsEnabled = false;
                this.btnSelect.IsEnabled= false;

                if (Player1 != null)
                {
                    lblSelecting.Content = Bot.Name + " Selecting...";
                    // The chosen button's Content is cast to Image, and its Source becomes player
                    // 2's preview.
                    Button btn = Bot.SelectMark(btnMarks);
                    Image img = btn.Content as Image;

                    // All shape buttons are locked during the bot's turn so no further clicks
                    // change the pending mark.
                    disable_Buttons();
                    // Two 2-second pauses, one before the bot's mark appears and one after, so
                    // about four seconds pass before the Game page loads.
                    await Task.Delay(2000);
                    Bot.MarkImage = img;
                    player2MarkDisplay.Source = img.Source;

                    //Optional wait for display
                    await Task.Delay(2000);
                    mainWindow.MainFrame.Navigate(new Game(Player1, Bot));
                }
            }
            else
            {
                MessageBox.Show("Choose a shape to play", "Select mark", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            // Reset selected mark
            tempMark = null;
        }

        private void disable_Buttons()
        {
            foreach (Button btn in btnMarks)
            {
                btn.IsEnabled = false;
            }
        }

        private void enable_Buttons()
        {
            foreach (Button btn in btnMarks)
            {
                btn.IsEnabled = true;
            }
        }

        /// <summary>
        /// Only hides the frame; this page stays in it and none of its state is reset.
        /// </summary>
        private void Click_Back(object sender, RoutedEventArgs e)
        {
            mainWindow.MainFrame.Visibility = Visibility.Hidden;
        }
    }
}
