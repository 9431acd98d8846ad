/*
 * Code-behind for the About page: its menu button hides the main window's frame that hosts the
 * page, using the window read when the page is created.
 */
using System.Windows;
using System.Windows.Controls;

namespace TicTacToe
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About : Page
    {
        private MainWindow? mainWindow;

        public About()
        {
            InitializeComponent();
            mainWindow = (MainWindow?)Application.Current.MainWindow;
        }

        private void Menu_Click(object sender, RoutedEventArgs e)
        {
            mainWindow!.MainFrame!.Visibility = Visibility.Hidden;
        }
    }
}
