/*
 * Mode menu page: the player-versus-player button opens Selection in mode 0, the bot button opens
 * botSelection, and Back hides the main window's frame.
 */
using System.Windows;
using System.Windows.Controls;

namespace TicTacToe
{
    /// <summary>
    /// Interaction logic for Start.xaml
    /// </summary>
    public partial class Start : Page
    {
        private MainWindow mainWindow;
        public Start()
        {
            InitializeComponent();
            mainWindow = (MainWindow)Application.Current.MainWindow;
        }

        private void Click_Player_Player(object sender, RoutedEventArgs e)
        {
            // The static frame is set when MainWindow is constructed; if it is still null, the
            // click does nothing.
            if (MainWindow.MainFrameInstance != null)
            {
                MainWindow.MainFrameInstance.Navigate(new Selection(0));
            }
        }

        private void Click_Player_Bot(object sender, RoutedEventArgs e)
        {
            if (MainWindow.MainFrameInstance != null)
            {
                MainWindow.MainFrameInstance.Navigate(new botSelection());
            }
        }

        private void Click_Back(object sender, RoutedEventArgs e)
        {
            mainWindow.MainFrame.Visibility = Visibility.Hidden;
        }
    }
}
