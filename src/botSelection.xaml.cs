/*
 * Difficulty chooser: Easy and Medium navigate the main window's frame to a new Selection page,
 * built with 1 and the lowercase difficulty, and Back hides that frame.
 */
using System.Windows;
using System.Windows.Controls;

namespace TicTacToe
{
    /// <summary>
    /// Interaction logic for botSelection.xaml
    /// </summary>
    public partial class botSelection : Page
    {
        private MainWindow? mainWindow;

        public botSelection()
        {
            InitializeComponent();
            mainWindow = (MainWindow?)Application.Current.MainWindow;
        }

        private void Click_Easy(object sender, RoutedEventArgs e)
        {
            // If the window or its frame is null, ?. skips the navigation and nothing happens.
            mainWindow?.MainFrame?.Navigate(new Selection(1, "easy"));
        }

        private void Click_Medium(object sender, RoutedEventArgs e)
        {
            mainWindow?.MainFrame?.Navigate(new Selection(1, "medium"));
        }

        private void Click_Back(object sender, RoutedEventArgs e)
        {
            mainWindow!.MainFrame.Visibility = Visibility.Hidden;
        }
    }
}
