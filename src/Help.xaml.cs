/*
 * Code-behind for the Help page: its menu button hides the main window's frame that hosts the
 * page, using the window read when the page is created.
 */
using System.Windows;
using System.Windows.Controls;

namespace TicTacToe
{
    /// <summary>
    /// Interaction logic for Help.xaml
    /// </summary>
    public partial class Help : Page
    {
        private MainWindow? mainWindow;

        public Help()
        {
            InitializeComponent();
            mainWindow = (MainWindow?)Application.Current.MainWindow;
        }

        private void Click_Menu(object sender, RoutedEventArgs e)
        {
            mainWindow!.MainFrame!.Visibility = Visibility.Hidden;
        }
    }
}
