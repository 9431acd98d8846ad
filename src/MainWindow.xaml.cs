/*
 * Main window that hosts a navigation frame: Start, Help and About each load a fresh page into the
 * frame and make it visible, and the Back handlers in Start and Selection hide it again. Exit asks
 * for confirmation first.
 */
using System.Windows;
using System.Windows.Controls;

namespace TicTacToe
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Set once in the constructor so pages can navigate the frame without casting the
        /// application's main window.
        /// </summary>
        public static Frame MainFrameInstance { get; private set; }

        public MainWindow()
        {
            InitializeComponent();
            MainFrameInstance = MainFrame;
        }

        private void Click_Start(object sender, RoutedEventArgs e)
        {
            MainFrame.Navigate(new Start());
            MainFrame.Visibility = Visibility.Visible;
        }

        private void Click_Help(object sender, RoutedEventArgs e)
        {
            MainFrame.Navigate(new Help());
            MainFrame.Visibility = Visibility.Visible;
        }

        private void Click_About(object sender, RoutedEventArgs e)
        {
            MainFrame.Navigate(new About());
            MainFrame.Visibility = Visibility.Visible;
        }

        private void Click_Exit(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Are you sure you want to exit?", "Exit Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Warning);

            // Any answer other than Yes leaves the application running.
            if (result == MessageBoxResult.Yes)
            {
                Application.Current.Shutdown();
            }
        }
    }
}
