/*
 * Runs a tic-tac-toe match on a nine-cell board, either between two people (mode 0) or between a
 * person and an AiPlayer (mode 1). Each cell click goes through Click_Cell into playerMoved or
 * playerMovedAiMode, then checker looks for a completed line; in mode 1, aiMove answers after a
 * pause. A win or a full board goes to reset, which advances the round, prompts through gameWon or
 * roundLimitChecker and gameContinue, clears the board after two seconds and, when the bot is due,
 * starts its move. The buttons' enabled state doubles as the board state: checker disables every
 * cell and, when no line is complete, re-enables only the empty ones.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TicTacToe
{
    public partial class Game : Page
    {
        /// <summary>
        /// In mode 1 this holds the same AiPlayer as Bot, because the private constructor receives
        /// the bot as player2.
        /// </summary>
        private Player Player1;
        private Player Player2;
        /// <summary>
        /// Assigned only by the AiPlayer constructor, so it stays null in mode 0; reset reads it
        /// through ?. so that mode does not dereference it.
        /// </summary>
        private AiPlayer Bot;
        /// <summary>
        /// True while Player1 is to move; playerMoved flips it and derives playerTurn from it.
        /// </summary>
        private bool isPlayer1Turn { get; set; }
        private Player? playerTurn { get; set; }
        /// <summary>
        /// Set by each checker call after a move; Click_Cell and checkDraw read it to tell a win
        /// from a draw.
        /// </summary>
        private Player? playerWinner { get; set; }

        private MainWindow mainWindow;
        /// <summary>
        /// 0 means two people and 1 means a person against the bot, fixed by which public
        /// constructor was used.
        /// </summary>
        private int mode;
        /// <summary>
        /// Number of the round being played, starting at 1; reset advances it, and the match ends
        /// once it passes 5.
        /// </summary>
        private int rounds = 1;
        /// <summary>
        /// Parallel to btnCells: index i is the image inside button i, and winningCombinations
        /// reads index i as row i / 3, column i % 3.
        /// </summary>
        private Image[] cellImages;
        private Button[] btnCells;
        private readonly int[,] winningCombinations = { { 0, 1, 2 }, { 3, 4, 5 }, { 6, 7, 8 }, { 0, 3, 6 }, { 1, 4, 7 }, { 2, 5, 8 }, { 0, 4, 8 }, { 2, 4, 6 } };
        /// <summary>
        /// Brushes from the application resources: one highlights a winning line, and defBtnColor
        /// restores the other.
        /// </summary>
        SolidColorBrush? wonColor;
        SolidColorBrush? btnColor;


        /// <summary>
        /// Two-person match; the private constructor does all the setup with mode 0.
        /// </summary>
        public Game(Player player1, Player player2) : this(player1, player2, 0) { }
        /// <summary>
        /// The private constructor runs first with mode 1 and skips the opponent labels, so this
        /// body fills them in from the bot.
        /// </summary>
        public Game(Player player1, AiPlayer player2) : this(player1, player2, 1) 
        {
            Player1 = player1;
            Bot = player2;
            player2Mark.Source = Bot.MarkImage!.Source;
            player2Score.Content = Bot.Score;
            player2Name.Content = Bot.Name;
        }

        private Game(Player player1, Player player2, int mode)
        {
            InitializeComponent();
            mainWindow = (MainWindow)Application.Current.MainWindow;

            Player1 = player1;
            Player2 = player2;
            this.mode = mode;

            // set player info to the game ui
            player1Mark.Source = player1.MarkImage!.Source;
            player1Score.Content = player1.Score;
            player1Name.Content = player1.Name;

            // set opponent info if mode selected is players
            if (mode == 0)
            {
                player2Mark.Source = player2.MarkImage!.Source;
                player2Score.Content = player2.Score;
                player2Name.Content = player2.Name;
            }
            // Player1 always opens the first round.
            isPlayer1Turn = true;
            playerTurn = Player1;

            lblRound.Content = rounds;

            // Both arrays are in cell-number order, so cell n is at index n - 1; playerMovedAiMode
            // relies on this when it turns a button name into an index.
            cellImages = new Image[] { cell1, cell2, cell3, cell4, cell5, cell6, cell7, cell8, cell9 };
            btnCells = new Button[] { btnCell1, btnCell2, btnCell3, btnCell4, btnCell5, btnCell6, btnCell7, btnCell8, btnCell9 };

            whoseTurn(playerTurn);
            playerWinner = null;

            wonColor = (SolidColorBrush?)Application.Current.Resources["WonColor"];
            btnColor = (SolidColorBrush?)Application.Current.Resources["ButtonColor"];
        }



        /// <summary>
        /// Hides the frame that hosts this page.
        /// </summary>
        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            mainWindow.MainFrame.Visibility = Visibility.Hidden;
        }

        public async void Click_Cell(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            var image = btn.Content as Image;

            // playerMoved is not awaited, so the draw check below runs as soon as playerMoved
            // finishes or reaches the two-second wait inside reset.
            if (mode == 0) { playerMoved(btn,image!); }

            else if (mode == 1) 
            {
                playerMovedAiMode(btn, image!);
                // The bot answers only when the person's move did not win; after a win, reset
                // starts the bot's move for the next round instead.
                if(playerWinner == null)
                await aiMove();
            }

            // A full board with no winner ends the round without a winner, so reset gets no player
            // and gameWon is skipped.
            if (checkDraw())
                reset();
        }

        private async Task playerMoved(Button btn, Image image)
        {
            image.Source = playerTurn!.MarkImage!.Source;
            btn.IsEnabled = false;
            // checker credits the player passed in, which is the one who just moved.
            playerWinner = checker(playerTurn);
            if (playerWinner != null)
            {
                await reset(playerWinner);
            }

            // The turn flips after the awaited reset, so after a win the other player opens the
            // next board; for example, Player1 wins and Player2 starts the new round.
            isPlayer1Turn = !isPlayer1Turn;
            playerTurn = (isPlayer1Turn) ? Player1 : Player2;
            whoseTurn(playerTurn);
        }
        private void playerMovedAiMode(Button btn, Image image)
        {
            image.Source = playerTurn!.MarkImage!.Source;
            btn.IsEnabled = false;

            string buttonName = btn.Name;
            // The last character of the button name is its cell number: btnCell7 gives '7', which
            // is index 6. Adding it to ExcludeCells keeps MakeMoveEasy from choosing that cell.
            int cellIndexed = int.Parse(buttonName[buttonName.Length - 1].ToString()) - 1;
            Bot.ExcludeCells!.Add(cellIndexed);

            playerWinner = checker(Player1);

            // The turn passes to the bot in every case; if this move won, reset sees that
            // playerTurn is Bot and starts the bot's opening move of the next round.
            isPlayer1Turn = false;
            playerTurn = Bot; 

            if (playerWinner != null)
            {
                lblTurn.Content = $"{playerWinner.Name} wins.";
                // Not awaited, so this method returns while reset waits its two seconds.
                reset(playerWinner);
            }
        }

        private async Task aiMove()
        {
            Button? btnAiMove = null;

            // Any other difficulty leaves btnAiMove null, so no mark is placed and the turn goes
            // straight back to Player1.
            if (Bot.Difficulty == "easy") btnAiMove = Bot.MakeMoveEasy(btnCells);
            else if (Bot.Difficulty == "medium") btnAiMove = Bot.MakeMoveMedium(btnCells, cellImages);
            // Its result is unused here; on a full board it only sets the draw label. MakeMoveEasy
            // returns null once all nine cells are in ExcludeCells.
            checkDraw();

            if (btnAiMove != null)
            {
                Image? img = btnAiMove.Content as Image;
                // All cells stay disabled during the 1.5-second pause so the person cannot click;
                // the checker call below re-enables the empty ones.
                btnsDisable();
                await Task.Delay(1500);
                img!.Source = Bot!.MarkImage!.Source;
                btnAiMove.IsEnabled = false;
            } 

            playerWinner = checker(Bot);

            isPlayer1Turn = true; 
            playerTurn = Player1;

            if (playerWinner != null)
            {
                lblTurn.Content = $"{playerWinner.Name} wins.";
                reset(playerWinner);
                // Cleared at once here; reset clears it again after its delay.
                Bot.ExcludeCells!.Clear();
                return;
            }

            whoseTurn(playerTurn);
        }

        /// <summary>
        /// A line counts when its three images share the same non-null Source; every placed mark is
        /// assigned from a player's MarkImage.Source.
        /// </summary>
        private Player? checker(Player player)
        {
            // Everything is disabled first, so after a win the board stays locked until
            // resetBoard.
            btnsDisable();

            for (int i = 0; i < winningCombinations.GetLength(0); i++)
            {
                int cell1Index = winningCombinations[i, 0];
                int cell2Index = winningCombinations[i, 1];
                int cell3Index = winningCombinations[i, 2];


                if (cellImages[cell1Index].Source == cellImages[cell2Index].Source
                    && cellImages[cell2Index].Source == cellImages[cell3Index].Source
                    && cellImages[cell1Index].Source != null)
                {
                    // The point goes to the passed player whatever mark the line holds; only the
                    // first matching line is scored and highlighted.
                    player.Score += 1;
                    btnCells[cell1Index].Background = wonColor;
                    btnCells[cell2Index].Background = wonColor;
                    btnCells[cell3Index].Background = wonColor;

                    return player;
                }
            }

            // No win: re-enable only the cells that are still empty.
            btnsEnable(false);
            return null;
        }

        private void btnsDisable()
        {
            foreach (Button cell in btnCells)
            {
                cell.IsEnabled = false;
            }
        }

        /// <summary>
        /// With allButtons false, only buttons whose Image content has no Source are enabled;
        /// buttons without Image content are left unchanged.
        /// </summary>
        private void btnsEnable(bool allButtons = true)
        {
            if (allButtons)
                foreach (Button cell in btnCells)
                {
                    cell.IsEnabled = true;
                }

            else
                foreach (Button cell in btnCells)
                {
                    var content = cell.Content as Image;
                    if (content != null)
                    {
                        if (content.Source == null)
                        {
                            cell.IsEnabled = true;
                        }
                    }
                }
        }

        /// <summary>
        /// Nine marks with no winner from the last checker call make a draw, for example a full
        /// board whose last move completed no line.
        /// </summary>
        private bool checkDraw()
        {
            int filledCells = 0;
            foreach (Image cell in cellImages)
            {
                if (cell.Source != null)
                    filledCells++;
            }
            
            if (filledCells >= 9 && playerWinner == null) 
            {
                lblTurn.Content = "Round Draw.";
                return true;
            }

            return false;
        }

        /// <summary>
        /// Three round wins end the match before the five-round limit, and gameContinue then asks
        /// whether to start over.
        /// </summary>
        private void gameWon(Player player)
        {
            if (player.Score >= 3)
            {
                lblTurn.Content = $"{player.Name} is the WINNER!";
                gameContinue(player);
            }
        }
        /// <summary>
        /// Yes zeroes both scores and sets the round back to 1; No hides the frame that hosts this
        /// page. A null player gives the draw message.
        /// </summary>
        private void gameContinue(Player? player = null)
        {
            string message = (player != null) ? $"{player.Name} Wins. Do you want to continue the game?" : "Game Draw. Do you want to continue the game?";
            MessageBoxResult result = MessageBox.Show(message, "TicTacToe", MessageBoxButton.YesNo, MessageBoxImage.Question);

            if (result == MessageBoxResult.Yes)
            {
                if (mode == 0)
                {
                    Player1.Score = 0;
                    Player2.Score = 0;
                    rounds = 1;
                    lblRound.Content = rounds;
                    player1Score.Content = Player1.Score;
                    player2Score.Content = Player2.Score;
                }
                else if (mode == 1)
                {
                    Player1.Score = 0;
                    Bot.Score = 0;
                    rounds = 1;
                    player1Score.Content = Player1.Score;
                    player2Score.Content = Bot.Score;
                    lblRound.Content = rounds;
                }
            }
            else
            {
                mainWindow.MainFrame.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Only sets the final label once the round count reaches 5; roundLimitChecker does the
        /// prompting.
        /// </summary>
        private bool roundEnd()
        {
            if (rounds >= 5)
            {
                if(Player1.Score > Player2.Score)
                {
                    lblTurn.Content = $"{Player1.Name} is the WINNER!";
                }
                else if(Player2.Score > Player1.Score)
                {
                    lblTurn.Content = $"{Player2.Name} is the WINNER!";
                }
                else
                {
                    lblTurn.Content = "Game Draw";
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Like roundEnd, with the bot as the second player; roundLimitChecker prompts once after it.
        /// </summary>
        private bool roundEndAi()
        {
            if (rounds >= 5)
            {
                if (Player1.Score > Bot.Score)
                {
                    lblTurn.Content = $"{Player1.Name} is the WINNER!";
                }
                else if (Bot.Score > Player1.Score)
                {
                    lblTurn.Content = $"{Bot.Name} is the WINNER!";
                }
                else
                {
                    lblTurn.Content = "Game Draw";
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs after every finished round, with the winner or with null on a draw. For example,
        /// when the fifth round ends, rounds becomes 6 and roundLimitChecker prompts unless a
        /// player already has 3 wins; the scores and round are cleared below if no Yes answer has
        /// done so.
        /// </summary>
        private async Task reset(Player? currentPlayer = null)
        {
            rounds += 1;
            lblRound.Content = rounds;
            player1Score.Content = Player1.Score;
            player2Score.Content = Player2.Score;

            if(currentPlayer != null)gameWon(currentPlayer);
            // A match already ended by that prompt is not prompted again at the limit.
            if (rounds > 5 && (currentPlayer == null || currentPlayer.Score < 3))
            {
                roundLimitChecker();
            }

            if(currentPlayer != null) lblTurn.Content = $"{currentPlayer.Name} Wins.";
            // Keeps the highlighted line and the result label visible for two seconds before the
            // board clears.
            await Task.Delay(2000);
            resetBoard();
            Bot?.ExcludeCells?.Clear();

            // After a person's win, playerMovedAiMode has already handed the turn to the bot, so
            // the bot opens the next round; this call is not awaited.
            if (mode == 1 && playerTurn == Bot && rounds <= 5)
            {
                aiMove();
            }

            // The count is still past 5 only when no Yes answer reset it, so the scores and the
            // round counter are cleared here.
            if (rounds > 5)
            {
                Player1.Score = 0;
                player1Score.Content = Player1.Score;
                if(mode == 0) 
                {
                    Player2.Score = 0;
                    player2Score.Content = Player2.Score;
                }
                else if (mode == 1)
                {
                    Bot.Score = 0;
                    player2Score.Content = Bot.Score;
                }
                rounds = 1;
                lblRound.Content = rounds;
            }

            whoseTurn(playerTurn);
        }

        /// <summary>
        /// Sets the match result label through the mode's roundEnd variant, then prompts with the
        /// higher scorer, or as a draw when the scores are equal.
        /// </summary>
        private void roundLimitChecker()
        {
            bool check = false;
            if (mode == 0)
            {
                check = roundEnd();
                if (Player2.Score > Player1.Score)
                    gameContinue(Player2);
                else if (Player2.Score < Player1.Score)
                    gameContinue(Player1);
                else
                    gameContinue();
            }
            else if (mode == 1)
            {
                check = roundEndAi();
                if (Bot.Score > Player1.Score)
                    gameContinue(Bot);
                else if (Bot.Score < Player1.Score)
                    gameContinue(Player1);
                else
                    gameContinue();
            }

            // After a No answer the counter is still past 5, so the label shows 5 instead.
            if(rounds > 5)lblRound.Content = 5;
        }

        /// <summary>
        /// Restores an empty, fully clickable board with default backgrounds; scores and rounds are
        /// left to reset.
        /// </summary>
        private void resetBoard()
        {
            foreach (Image cell in cellImages)
            {
                cell.Source = null;
            }
            foreach (Button button in btnCells)
            {
                button.IsEnabled = true;
            }
            defBtnColor(btnCells);
        }
        private void whoseTurn(Player player)
        {
            lblTurn.Content = $"{player.Name}'s Turn.";
        }

        private void defBtnColor(Button[] cells)
        {
            foreach(Button button in cells)
            {
                button.Background = btnColor;
            }
        }
    }
}
