/*
 * Runs a Tower of Hanoi game in a borderless, maximized WPF window. Three rod canvases hold the
 * disk controls, and a parallel array of integer lists (list2) records which disk indices sit on
 * each rod, from bottom to top. After each player move, a breadth-first search over text-encoded
 * board states finds the shortest path to a full tower on the rod holding the largest disk. A move
 * that shortens that path scores a point, and any other move counts as a mistake. The same path
 * drives the hint flashes, the timed autoplay and the step list in a second solution window.
 * Progress and settings are loaded from def.txt at start and written back on exit, finished games
 * are appended to scores.txt, and a clock, an alarm and a calendar label share the main canvas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.IO;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using System.Speech.Synthesis;
using System.Globalization;

namespace HanoiTower3D
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Used only to build the alternate date text shown when the date label is toggled.
        /// </summary>
        PersianCalendar pc1 = new PersianCalendar();
        /// <summary>
        /// Speaks the clock time and the alarm notice; Speak blocks until the phrase has been
        /// spoken.
        /// </summary>
        SpeechSynthesizer ss1 = new SpeechSynthesizer();
        /// <summary>
        /// Current board: one list per rod holding disk indices from bottom to top, where 0 is the
        /// smallest disk. Every move, layout and restore routine keeps it in step with the children
        /// of cv3.
        /// </summary>
        List<int>[] list2 = new List<int>[3];
        /// <summary>
        /// Parent links of the breadth-first search. The key is a state's index in states and the
        /// value is the index of the state it was reached from; entry 0 maps to itself for the
        /// start state.
        /// </summary>
        Dictionary<int, int> par1 = new Dictionary<int, int>();
        Canvas cv1 = new Canvas();
        Canvas cvsw1 = new Canvas();
        Canvas cvsw2 = new Canvas();
        /// <summary>
        /// The window is divided into nx by ny cells; dx1 and dy1 are the resulting cell sizes,
        /// used to place the rods.
        /// </summary>
        int nx = 31; 
        int ny = 11; 
        /// <summary>
        /// Index of the disk picked up by the first click, or -1 when none is held; the next click
        /// either moves it or drops it back.
        /// </summary>
        int iselect = -1;
        /// <summary>
        /// Both flags toggle between 1 and -1 by negation and are saved to def.txt in that form.
        /// </summary>
        int imusic1 = 1, isounds = 1;
        int lev = 1;
        /// <summary>
        /// Board states as text: each rod's indices are joined by commas and each rod ends with a
        /// newline. For example, three disks on the first rod give "2,1,0" followed by three
        /// newlines.
        /// </summary>
        string stinit = "", stgoal = "";
        bool it_is_goal;
        int sc1;
        /// <summary>
        /// ndisk is the live disk count; ndisk1 holds the player's count while autoplay changes
        /// levels.
        /// </summary>
        int ndisk1, ndisk;
        /// <summary>
        /// Length of the current shortest solution in moves, that is, states2.Count - 1.
        /// </summary>
        int minmove;
        /// <summary>
        /// One-based number of the rod whose bottom disk is the largest one. The goal tower is
        /// built there, and the green marking applies only to it.
        /// </summary>
        int icvbase;
        Canvas[] cv3 = new Canvas[3];
        List<int>[] list1s = new List<int>[3];
        /// <summary>
        /// Nine slots, because disk indices and rod positions are stored as single characters in
        /// each disk's Tag.
        /// </summary>
        Disk1[] disk = new Disk1[9];
        Random rnd = new Random();
        Label lbsc1 = new Label();
        Label lbmenu = new Label();
        Label lbhelp1 = new Label();
        Label lbtime = new Label();
        Label lbatime = new Label();
        Label lbLevel = new Label();
        Label lbdate = new Label();
        MediaPlayer mp0 = new MediaPlayer();
        MediaPlayer mp1 = new MediaPlayer();
        ContextMenu cm0 = new ContextMenu();
        Window SolutionWindow = new Window();
        Window ScoreWindow = new Window();
        int isol;
        ListBox lbx2 = new ListBox();
        int lev1;
        /// <summary>
        /// Every state discovered by the last search, in discovery order; a state's position here
        /// is its key in par1.
        /// </summary>
        List<string> states = new List<string>();
        List<string> visitedstates = new List<string>();
        /// <summary>
        /// Shortest path from the current board to the goal, start first, built by Makestates2.
        /// </summary>
        List<string> states2 = new List<string>();

        /// <summary>
        /// Autotimer plays the solution one step per tick, Hinttimer flashes the next move, and
        /// Maintimer updates the clock and checks the alarm every second.
        /// </summary>
        DispatcherTimer Autotimer = new DispatcherTimer();
        DispatcherTimer Hinttimer = new DispatcherTimer();
        DispatcherTimer Maintimer = new DispatcherTimer();
        /// <summary>
        /// icv3old and icv3new are the source and target rod indices of a move. step1 is the
        /// position counter shared by the hint and autoplay timers, so starting either one resets
        /// it.
        /// </summary>
        int icv3new,icv3old,step1;
        /// <summary>
        /// Path length before a move, compared with the new length to judge the move.
        /// </summary>
        int minmoveOld;
        Border[] rod1 = new Border[3];
        string stinit1;
        /// <summary>
        /// Score table cells, 4 columns by 11 rows, rebuilt each time the scores window opens.
        /// </summary>
        Label[,] lb_sc = new Label[4, 11];
        string altime;
        /// <summary>
        /// Count of moves that did not shorten the path; a count above nine ends the game.
        /// </summary>
        int nmistake;
        /// <summary>
        /// Its sign flips on each click of the date label and selects which calendar is shown.
        /// </summary>
        int idate = 1;
        /// <summary>
        /// Window width and height, and the grid cell width and height derived from them in
        /// Setwin1.
        /// </summary>
        double xm, ym, dx1, dy1;
        /// <summary>
        /// The held disk, which follows the pointer while iselect is set.
        /// </summary>
        Disk1 diskmoving;

        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order of these calls matters. Readdef fills list2, ndisk and stinit; Setwin1 then
        /// computes the sizes that Setcv3, Fill1 and the labels use. Makestates2 must run before
        /// GreenGood because it sets icvbase.
        /// </summary>
        private void win1_Loaded(object sender, RoutedEventArgs e)
        {
            Readdef();
            Setwin1();
            SetDisks();
            Setcv3();
            Fill1(stinit);
            Setlabels();
            Setmps();
            Setmenu();
            SetSolutionWindow();
            Settimers();
            Makestates2();
            minmove = states2.Count - 1;
            SetAtimes();
            GreenGood();
        }
        /// <summary>
        /// Places the alarm-time picker on the main canvas, hidden, a quarter of the width from the
        /// left; clicking the alarm label shows it.
        /// </summary>
        void SetAtimes()
        {
            lbxAtime.FontSize = 22;
            lbxAtime.Foreground = Brushes.Blue;
            lbxAtime.Background = Brushes.AliceBlue;
            cv1.Children.Add(lbxAtime);
            lbxAtime.Width = xm / 8;
            lbxAtime.Height = ym - 5 * dy1;
            Canvas.SetTop(lbxAtime, 55);
            Canvas.SetLeft(lbxAtime, xm / 4);
            lbxAtime.Opacity = 0.6;
            lbxAtime.Visibility = Visibility.Hidden;
            FillATimes();
        }
        /// <summary>
        /// Refills the picker with 239 times, one per minute from now, in the same format as the
        /// clock label so that Maintimer can compare the texts. Each entry keeps the seconds of the
        /// moment it was built, so the alarm fires at that exact second. For example, if the list
        /// was filled at 10:00:17, the first entry fires at 10:01:17.
        /// </summary>
        void FillATimes()
        {
            lbxAtime.Items.Clear();
            for (int i = 1; i < 240; i++)
            {
                ListBoxItem lbxitem = new ListBoxItem()
                {
                    Content = DateTime.Now.AddMinutes(i).ToLongTimeString()
                };
                lbxAtime.Items.Add(lbxitem);
                lbxitem.MouseUp += LbxItem_MouseUp;
            }
        }
        ListBox lbxAtime = new ListBox();

        /// <summary>
        /// Copies the chosen time into the alarm label, which Maintimer compares every second, and
        /// hides the picker.
        /// </summary>
        private void LbxItem_MouseUp(object sender, MouseButtonEventArgs e)
        {
            ListBoxItem lbxItem = (ListBoxItem)sender;
            string st1 = lbxItem.Content.ToString();
            lbatime.Content = st1;
            lbxAtime.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Builds the solution window once. The step list fills the narrow left column across both
        /// rows, the previous step is drawn in the top-right canvas and the selected step in the
        /// bottom-right one. The window shares the main key handler, so C hides it and X exits from
        /// there too.
        /// </summary>
        void SetSolutionWindow()
        {
            cvsw1.Opacity = cvsw2.Opacity = 0.4;
            SolutionWindow.WindowState = WindowState.Maximized;
            SolutionWindow.WindowStyle = WindowStyle.None;
            SolutionWindow.Title = "A Solution for Hanoi Tower Game";
            Grid grsw1 = new Grid();
            SolutionWindow.Content = grsw1;
            grsw1.ColumnDefinitions.Add(new ColumnDefinition());
            grsw1.ColumnDefinitions.Add(new ColumnDefinition());
            grsw1.ColumnDefinitions[0].Width = new GridLength(xm / 5);
            grsw1.RowDefinitions.Add(new RowDefinition());
            grsw1.RowDefinitions.Add(new RowDefinition()); 
            grsw1.Children.Add(cvsw1);
            Grid.SetColumn(cvsw1, 1);
            grsw1.Children.Add(cvsw2); 
            Grid.SetColumn(cvsw2, 1);
            Grid.SetRow(cvsw2, 1);
            SolutionWindow.PreviewKeyDown += Win1_PreviewKeyDown;
            grsw1.Children.Add(lbx2);
            Grid.SetRowSpan(lbx2, 2);
            lbx2.Background = cvsw1.Background = cvsw2.Background
                = Brushes.AliceBlue;
            lbx2.Margin = cvsw1.Margin = cvsw2.Margin
                = new Thickness(4);
            lbx2.SelectionChanged += Lbx2_SelectionChanged;
        }

        /// <summary>
        /// Shows the step before the selection in the upper canvas and the selected step in the
        /// lower one; for the first item, both canvases show the same state. Each item is a state
        /// string followed by a "Step" suffix, which is cut off before parsing.
        /// </summary>
        private void Lbx2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lbx2.SelectedIndex < 0) return;
            int i = lbx2.SelectedIndex;
            string st1 = (string)lbx2.SelectedValue;
            string st2 = (string)lbx2.SelectedValue;
            if (i > 0) 
                st1 = (string)lbx2.Items[i - 1];
            Draw1s(st1.Substring(0, st1.IndexOf("Step")), cvsw1);
            Draw1s(st2.Substring(0, st1.IndexOf("Step")), cvsw2);
        }
        /// <summary>
        /// Draws a small picture of a state on a solution canvas, using a unit of one fiftieth of
        /// the window width.
        /// </summary>
        void Draw1s(string st1, Canvas cv2)
        {
            cv2.Children.Clear();
            List<int>[] list8 = StrtoList(st1);
            double d = xm / 50;
            for (int j = 0; j < 3; j++)
            {
                // Reversing puts the top disk at index 0, so the rows are filled from the top
                // down.
                list8[j].Reverse();
                for (int k = 0; k < list8[j].Count; k++)
                {
                    Label lb1 = new Label()
                    {
                        Width = d * (list8[j][k] + 1),
                        Height = d - 1
                    };
                    // Centres disk n on column j*11+5, in units of d; the disk is n+1 units wide.
                    Canvas.SetLeft(lb1, d * (j * 11 + 5 - (list8[j][k] + 1) / 2.0));
                    // Stacks end at row 10. For example, with three disks on a rod, k = 0, 1 and 2
                    // land on rows 8, 9 and 10.
                    Canvas.SetTop(lb1, d * (k + 11 - list8[j].Count));
                    cv2.Children.Add(lb1);
                    lb1.Background = Brushes.Blue;
                    lb1.Margin = new Thickness(2);
                    lb1.Style = (Style)win1.FindResource("cr10");
                }
            }
        }
        /// <summary>
        /// Sets the three timer periods. Only the clock timer starts here; the others start on
        /// demand.
        /// </summary>
        private void Settimers()
        {
            Autotimer.Interval = TimeSpan.FromMilliseconds(1250);
            Autotimer.Tick += Autotimer_Tick;
            Hinttimer.Interval = TimeSpan.FromMilliseconds(500);
            Hinttimer.Tick += Hinttimer_Tick;
            Maintimer.Interval = TimeSpan.FromMilliseconds(1000);
            Maintimer.Tick += Maintimer_Tick;
            Maintimer.Start();
        }
        /// <summary>
        /// Alternates the board between the current state and the next step of the shortest path.
        /// Ticks 1, 3 and 5 show states2[0], ticks 2 and 4 show states2[1], and tick 6 stops the
        /// timer, leaving the board on the current state. Only the drawing changes; list2 is not
        /// touched.
        /// </summary>
        private void Hinttimer_Tick(object sender, EventArgs e)
        {
            step1++;
            if (step1 >= 6)
            {
                Hinttimer.Stop();
                return;
            }
            if (step1 / 2 * 2 == step1)
                FillStp1(states2[1]);
            else
                FillStp1(states2[0]);
        }
        /// <summary>
        /// Compares the clock text with the alarm label text. They match only when the label holds
        /// a time picked from the list, and the label text is then reset, so the alarm fires once.
        /// </summary>
        private void Maintimer_Tick(object sender, EventArgs e)
        {
            lbtime.Content = DateTime.Now.ToLongTimeString();
            if (lbtime.Content.ToString() == lbatime.Content.ToString())
            {
                ss1.Speak("it is alarm time");
                if (MessageBox.Show("it is alarm time:\n" +
                    lbatime.Content.ToString() + "\nDo you want to exit",
                    "Alarm Time", MessageBoxButton.YesNo) == MessageBoxResult.Yes) 
                    Exit1();
                lbatime.Content = "Alarm Time";

            }
        }

        /// <summary>
        /// Advances autoplay by one path step per tick. Past the last step, it moves to the next
        /// level with a new random layout and path while fewer than nine disks are used; otherwise
        /// it stops. For each step it compares the number of matching disks on the base rod before
        /// and after. A gain recreates the base rod's top disk in green, which later redraws place,
        /// and plays the prize sound.
        /// </summary>
        private void Autotimer_Tick(object sender, EventArgs e)
        {
            step1++;
            if (step1 >= states2.Count)
            {
                if (ndisk < 9)
                {
                    lev++;
                    ndisk = NDisk();
                    step1 = 0;
                    SetDisks();
                    Fillcv3Rand();
                    Makestates2();
                    minmove = states2.Count - 1;
                    GreenGood();
                }
                else Autotimer.Stop();
                return;
            }
            List<int>[] list8 = StrtoList(states2[step1 - 1]);
            FillStp1(states2[step1]);
            int n1 = NGreen(list8[icvbase - 1]);
            list8 = StrtoList(states2[step1]);
            int n2 = NGreen(list8[icvbase - 1]);
            if (n2 > n1)
            {
                Disk1 db1 = (Disk1)cv3[icvbase-1].Children
                    [cv3[icvbase - 1].Children.Count - 1];
                string st1 = db1.Tag.ToString();
                // The first character of the Tag is the disk index.
                int n3 = Convert.ToInt32(st1.Substring(0, 1));
                double d = 20 + 20 * n3;
                disk[n3] = new Disk1(d, (n3 + 1).ToString(), Brushes.LightGreen);
                disk[n3].MouseDown += Disk1_MouseDown;
                disk[n3].Cursor = System.Windows.Input.Cursors.Hand;
                Play1("prize.wav");
            }
            else
                Play1("chord.wav");
        }

        /// <summary>
        /// Integer division makes the disk count grow slowly with the level. With 3 disks,
        /// (lev+5)/3/3 stays 0 until lev reaches 4, which gives 4 disks. With 4 disks, the count
        /// next rises at lev 11, since 16/4/4 is 1.
        /// </summary>
        int NDisk()
        {
            return ndisk + (lev + 5) / ndisk / ndisk;
        }
        /// <summary>
        /// Redraws the board from a state string without touching list2. Disks are attached to
        /// their rod canvases in list order, then placed from the base line upward, 44 units apart
        /// and centred 120 units from the rod's left edge, and their Tags are rewritten.
        /// </summary>
        void FillStp1(string st1)
        {
            double d = ym - 4 * dy1;
            List<int>[] list8 = StrtoList(st1);
            for (int j = 0; j < 3; j++)
                cv3[j].Children.Clear();
            for (int j = 0; j < 3; j++)
            {
                for (int k = 0; k < list8[j].Count; k++)
                {
                    cv3[j].Children.Add(disk[list8[j][k]]);
                }
            }
            for (int j = 0; j < 3; j++)
            {
                d = ym - 4 * dy1;
                for (int k = 0; k < list8[j].Count; k++)
                {
                    int n1 = list8[j][k];
                    double d2 = 20 + 20 * n1;
                    Canvas.SetTop(disk[n1], d); 
                    Canvas.SetLeft(disk[n1], 120 - d2 / 2); 
                    // The Tag holds the disk index, the rod index and the one-based position; for
                    // example, "213" is disk 2, third on rod 1. The handlers parse each part as a
                    // single character.
                    disk[n1].Tag = n1.ToString() + j + (k + 1);
                    d -= 44;
                }
            }
        }

        /// <summary>
        /// Runs after each scored move. A rod holding every disk finishes the level: with up to
        /// nine mistakes the game advances a level, with more it restarts. The score label is then
        /// refreshed, and a tenth mistake ends the game; answering No exits after the score has
        /// been saved.
        /// </summary>
        void Check1()
        {
            for (int k = 0; k < 3; k++)
                if (cv3[k].Children.Count == ndisk)
                {
                    Play1("success.wav");
                    lbLevel.BeginAnimation(Label.FontSizeProperty, lbani);
                    lbsc1.BeginAnimation(Label.FontSizeProperty, lbani);
                    if (nmistake <= 9)
                        Newgame(0);
                    else
                        Newgame(1);
                }
            lbsc1.Content = "Score: " + sc1.ToString()
                + " (" + nmistake + "/9)";
            lbsc1.ToolTip = "9 is Allowable number of mistakes.\n" +
                "Game over when you make 10 mistakes.\n" +
                "Number of mistakes = " + nmistake.ToString();
            if (nmistake > 9)
            {
                Play1("success.wav");
                MessageBoxResult mbr1 = MessageBox.Show
                    ("Congratulations\nScore: " + sc1.ToString()
                    + "\nDo you want to continue?", "Game Over",
                    MessageBoxButton.YesNo);
                mp1.Stop();
                Newgame(1);
                if (mbr1 == MessageBoxResult.No) Exit1();
            }
        }

        /// <summary>
        /// Pauses autoplay while a message box is shown, then resumes it.
        /// </summary>
        void MsgAuto(string v1, string v2)
        {
            Autotimer.Stop();
            MessageBox.Show(v1, v2);
            Autotimer.Start();
        }

        /// <summary>
        /// Opens the background track; Mp0_MediaEnded rewinds and replays it so it loops.
        /// </summary>
        void Setmps()
        {
            mp0.Open(new Uri("sounds\\back3.mp3", UriKind.Relative));
            mp0.MediaEnded += Mp0_MediaEnded;
            if (imusic1 > 0) mp0.Play();
        }

        /// <summary>
        /// Loads a state string into list2 and rebuilds the rods. Each disk is placed 44 units
        /// above the one below it, or at the base line when it is first on its rod, and its Tag
        /// records its one-based position.
        /// </summary>
        void Fill1(string st1)
        {
            list2=StrtoList(st1);
            for (int k = 0; k < 3; k++)
                cv3[k].Children.Clear();
            for (int k = 0; k < 3; k++)
            {
                for (int i2 = 0; i2 < list2[k].Count; i2++)
                {
                    int n1 = list2[k][i2];
                    int n0 = cv3[k].Children.Count;
                    cv3[k].Children.Add(disk[n1]);
                    double d1 = 20 + 20 * n1;
                    double d0=ym-4*dy1;
                    if (n0 > 0)
                        d0 = Canvas.GetTop(cv3[k].Children[n0 - 1]) - 44;
                    Canvas.SetTop(disk[n1], d0);
                    Canvas.SetLeft(disk[n1], 120 - d1 / 2);
                    disk[n1].Tag = n1.ToString() + k +
                        cv3[k].Children.Count.ToString();
                }
            }
        }

        /// <summary>
        /// Serializes the rods into state text. For example, lists [2,1], [0] and [] give "2,1",
        /// "0" and an empty line, each followed by a newline. Equal boards always give equal
        /// strings, which the search relies on for its visited set and its lookups.
        /// </summary>
        string Listtostr(List<int>[] lst)
        {
            string st1 = "";
            for (int i = 0; i < 3; i++)
            {
                for (int j = lst[i].Count, k = 0; k < j; k++)
                {
                    int n1 = lst[i][k];
                    st1 += n1.ToString();
                    if (k < j - 1) st1 += ",";
                }
                st1 += "\n";
            }
            return st1;
        }

        /// <summary>
        /// Parses state text back into three lists, skipping the empty pieces produced by empty
        /// rods. The text needs at least three newline-separated parts, or indexing st2 throws.
        /// </summary>
        List<int>[] StrtoList(string st1)
        {
            List<int>[] list1 = new List<int>[3];
            string[] st2 = st1.Split('\n');
            for (int i = 0; i < 3; i++)
            {
                list1[i] = new List<int>();
                string[] st3 = st2[i].Split(',');
                for (int j = 0; j < st3.Count(); j++)
                {
                    if (st3[j] == "") continue;
                    int n1 = Convert.ToInt32(st3[j]);
                    list1[i].Add(n1);
                }
            }
            return list1;
        }

        /// <summary>
        /// Deals the disks from largest to smallest onto random rods, never putting two in a row on
        /// the same rod. Because larger disks go down first, every stack is legal. For example,
        /// with three disks: disk 2 goes to rod 0, disk 1 to rod 2, and disk 0 may then go to rod 0
        /// or rod 1. list2 and stinit are updated to match.
        /// </summary>
        void Fillcv3Rand()
        {
            int n1, n2 = -1;
            for( int i=0;i<3;i++)
                cv3[i].Children.Clear();
            for (int i = 0; i < 3; i++) list2[i].Clear();
            for (int j = ndisk-1; j >= 0; j--)
            {
                n1 = rnd.Next(0, 3);
                // Draws again until it gets a rod other than the previous disk's rod; n2 starts at
                // -1, so the first draw is always kept.
                while (n1 == n2)
                    n1 = rnd.Next(0, 3);
                n2 = n1;
                double d0, d1 = 20 + 20 * j;
                int n0 = cv3[n1].Children.Count-1;
                if (n0 >= 0) d0 = Canvas.GetTop(cv3[n1].Children[n0]) - 44;
                else d0 = ym - 4 * dy1;
                cv3[n1].Children.Add(disk[j]);
                list2[n1].Add(j);
                Canvas.SetTop(disk[j], d0);
                Canvas.SetLeft(disk[j], 120 - d1 / 2);
                disk[j].Tag = j.ToString() + n1.ToString()
                    + cv3[n1].Children.Count.ToString();
            }
            stinit = Listtostr(list2);
        }
        /// <summary>
        /// Creates the three rod canvases, each nine cells wide, so rod i spans cells 1.5+10i to
        /// 10.5+10i of the 31. The Tag holds the rod index that the mouse handlers read, and the
        /// transparent background lets the canvas receive mouse events over its empty areas.
        /// </summary>
        void Setcv3()
        {
            for (int i = 0; i < 3; i++)
            {
                cv3[i] = new Canvas();
                cv3[i].Width = 9 * dx1; 
                cv3[i].Tag = i;
                cv3[i].MouseDown += Win1_MouseDown;
                cv3[i].MouseMove += Cv3_MouseMove;
                cv1.Children.Add(cv3[i]);
                Canvas.SetLeft(cv3[i], (1.5 + 10 * i) * dx1);
                Canvas.SetBottom(cv3[i], 0.8 * dy1);
                cv3[i].Opacity = 0.8;
                cv3[i].Background = Brushes.Transparent;
                cv3[i].Height = ym - 2 * dy1;
            }
        }

        /// <summary>
        /// Tracks which rod the pointer is over, so that a later click on empty space knows the
        /// target rod.
        /// </summary>
        private void Cv3_MouseMove(object sender, MouseEventArgs e)
        {
            Canvas cv4 = (Canvas)sender;
            icv3new = (int)cv4.Tag;

        }

        /// <summary>
        /// Shifts the previous target into the source, takes this rod as the target, and moves the
        /// held disk when the two differ.
        /// </summary>
        private void Cv3_MouseDown(object sender, MouseButtonEventArgs e)
        {
            icv3old = icv3new;
            Canvas cv4 = (Canvas)sender;
            icv3new = (int)cv4.Tag;
            if (iselect < 0 || icv3new == icv3old) return;
            TranslateDisk();
        }

        /// <summary>
        /// Moves the held disk from rod icv3old to rod icv3new if the size rule allows it. The top
        /// disks of both rods are read from their Tags. When the target is empty, st1 keeps the
        /// source tag, so n6 equals n5 and the move is allowed; when the source is empty, the
        /// default "000" yields 0. Snapshots of the base rod before and after the move are passed
        /// to Addscore.
        /// </summary>
        void TranslateDisk()
        {
            string st1 = "000";
            List<int> list3 = new List<int>();
            List<int> list4 = new List<int>();
            for (int i = 0; i < list2[icvbase - 1].Count; i++)
                list3.Add(list2[icvbase - 1][i]);
            int n0, n1, n5, n6;
            n0 = cv3[icv3old].Children.Count - 1;
            n1 = cv3[icv3new].Children.Count - 1;
            if (n0 >= 0)
                st1 = (string)((Disk1)cv3[icv3old].Children[n0]).Tag;
            n5 = Convert.ToInt32(st1.Substring(0, 1));
            if (n1 >= 0)
                st1 = (string)((Disk1)cv3[icv3new].Children[n1]).Tag;
            n6 = Convert.ToInt32(st1.Substring(0, 1));
            // A larger disk index means a larger disk, so placing it on a smaller top disk is
            // refused and the selection is kept.
            if (n5 > n6) 
                return;
            double d = 20 + 20 * iselect;
            double d1;
            if (n1 >= 0)
                d1 = Canvas.GetTop(cv3[icv3new].Children[n1]) - 44;
            else
                d1 = ym - 4 * dy1;
            // Reached from a second disk click on the same rod. The source and target tops are
            // then the same disk, so the size check passes and the disk returns to the height
            // saved in top0.
            if (icv3new == icv3old)
            {
                Canvas.SetTop(disk[iselect], top0);
                Canvas.SetLeft(disk[iselect], 120 - d / 2);
                iselect = -1;
            }
            else
            {
                cv3[icv3old].Children.Remove(disk[iselect]);
                cv3[icv3new].Children.Add(disk[iselect]);
                disk[iselect].Tag = iselect.ToString() + icv3new.ToString()
                    + cv3[icv3new].Children.Count.ToString();
                Canvas.SetTop(disk[iselect], d1);
                Canvas.SetLeft(disk[iselect], 120-d/2);
                // list2 is updated after the canvases, so both describe the same board before
                // scoring.
                list2[icv3new].Add(iselect);
                list2[icv3old].Remove(iselect);
                iselect = -1;
                for (int i = 0; i < list2[icvbase - 1].Count; i++)
                    list4.Add(list2[icvbase - 1][i]);
                Addscore(list3, list4);
                GreenGood();
            }
        }

        /// <summary>
        /// Scores a finished move. UpdateNmis judges it against the new shortest path, then the
        /// label update and game-over check follow. Ten extra points are added when the base rod
        /// gains a matching disk, and Check1 then looks for a completed tower.
        /// </summary>
        void Addscore(List<int> list8old,List<int> list8new)
        {
            UpdateNmis();
            lbsc1.Content = "Score: " + sc1.ToString()
                + " (" + nmistake + "/9)";
            lbsc1.ToolTip = "9 is Allowable number of mistakes.\n" +
                "Game over when you make 10 mistakes.\n" +
                "Number of mistakes = " + nmistake.ToString();
            if (nmistake > 9)
            {
                Play1("success.wav");
                MessageBoxResult mbr1 = MessageBox.Show
                    ("Congratulations\nScore: " + sc1.ToString()
                    + "\nDo you want to continue?", "Game Over",
                    MessageBoxButton.YesNo);
                mp1.Stop();
                Newgame(1);
                if (mbr1 == MessageBoxResult.No) Exit1();
            }
            int n1 = NGreen(list8old);
            int n2 = NGreen(list8new);
            if (n2 > n1)
            {
                Play1("prize.wav");
                sc1 += 10;
            }
            Check1();
        }
        /// <summary>
        /// Counts matching disks on a rod. The list is reversed in place so the top disk comes
        /// first; for j disks, position k is then expected to hold ndisk - j + k. Example with
        /// ndisk 3: [2,1] becomes [1,2], both positions match, and the result is 2; [2,0] becomes
        /// [0,2], only position 1 matches, and the result is 1.
        /// </summary>
        int NGreen(List<int> list)
        {
            list.Reverse();
            int n1 = 0;
            for (int j = list.Count, k = 0; k < j; k++)
                if (list[k] == ndisk + k - j)
                    n1 += 1;
            return n1;
        }
        /// <summary>
        /// Repaints the base rod from the bottom up. Each position already holding its goal disk
        /// (ndisk-1 at the bottom, then ndisk-2, and so on) gets a new light-green Disk1 in the
        /// disk array, which is placed, tagged and wired for clicks. Any other disk is removed and
        /// added again, so the canvas child order keeps following list2. The loop reads list2 for
        /// as many entries as the canvas has children, so both must have the same length.
        /// </summary>
        void GreenGood()
        {
            int n1 = cv3[icvbase - 1].Children.Count;
            double d0 = ym - 4 * dy1;
            for (int j = 0; j < n1; j++)
                if (list2[icvbase - 1][j] == ndisk - 1 - j)
                {
                    cv3[icvbase - 1].Children.Remove
                        (disk[ndisk - 1 - j]);
                    double d = 20 + 20 * (ndisk - 1 - j);
                    disk[ndisk - 1 - j] = new Disk1(d,
                        (ndisk - j).ToString(), Brushes.LightGreen);
                    cv3[icvbase - 1].Children.Add(disk[ndisk - 1 - j]);
                    Canvas.SetTop(disk[ndisk - 1 - j], d0);
                    Canvas.SetLeft(disk[ndisk - 1 - j], 120 - d / 2);
                    disk[ndisk - 1 - j].Tag = (ndisk-1 - j).ToString()+
                        (icvbase-1).ToString()
                        + (j + 1).ToString();
                    d0 -= 44;
                    disk[ndisk - 1 - j].MouseDown += Disk1_MouseDown;
                }
                else 
                {
                    int n0 = list2[icvbase-1][j];
                    cv3[icvbase - 1].Children.Remove
                        (disk[n0]);
                    cv3[icvbase - 1].Children.Add(disk[n0]);
                    d0 -= 44;
                }
        }

        /// <summary>
        /// Recomputes the shortest path from the board in list2. It refreshes stinit and icvbase,
        /// runs the search, and writes stgoal as the full tower on rod icvbase. It then follows the
        /// par1 links back from the goal to the start and reverses the result, so states2 runs from
        /// start to goal. For example, with three disks and icvbase 2, stgoal is a newline,
        /// "2,1,0", and two more newlines. If the goal was never found, a message is shown and
        /// states2 stays partial.
        /// </summary>
        void Makestates2()
        {
            states2.Clear();
            states.Clear();
            stinit = Listtostr(list2);
            icvbase = Ibig();
            Solve1();
            stgoal = (ndisk - 1).ToString();
            for (int i = ndisk - 2; i >= 0; --i)
                stgoal = stgoal + "," + i.ToString();
            if (icvbase == 1) stgoal += "\n\n";
            if (icvbase == 2) stgoal = "\n" + stgoal + "\n";
            if (icvbase == 3) stgoal = "\n\n" + stgoal;
            stgoal += "\n";
            string st1=stgoal;
            // Walks back from the goal to the start; each state's parent is found through its
            // index in states.
            while (st1 != stinit)
            {
                int n1 = FindIndex(st1, states);
                if (n1 < 0)
                {
                    MessageBox.Show("Not found " + st1
                        + "\nin states list");
                    return;
                }
                states2.Add(st1);
                st1 = states[par1[n1]];
            }
            states2.Add(stinit);
            states2.Reverse();

        }
        /// <summary>
        /// Returns the one-based number of the rod whose bottom disk is the largest, or 0 when no
        /// rod has it at the bottom.
        /// </summary>
        int Ibig()
        {
            for (int i = 0; i < 3; i++)
            {
                if (list2[i].Count == 0)
                    continue;
                int j = list2[i][0];
                if (j == ndisk - 1) 
                    return i + 1;
            }
            return 0;
        }

        void Solve1()
        {
            list1s = StrtoList(stinit);
            BFS1(stinit);
        }
        /// <summary>
        /// Breadth-first search over board states, starting from the start state. Each new state is
        /// appended to states and gets a par1 entry pointing to the index of the state it came
        /// from, so j always equals the new state's position in states. The search ends once it
        /// expands a state in which one rod holds every disk and that expansion yields an unseen
        /// neighbour, or when the queue is empty.
        /// </summary>
        void BFS1(string stinit)
        {
            string v = stinit;
            Dictionary<string, bool> visited = new
                Dictionary<string, bool>();
            Queue<string> q1 = new Queue<string>();
            q1.Enqueue(stinit);
            states.Clear();
            states.Add(stinit);
            visited.Add(stinit, true);
            int ip1 = 0;
            int j = 1;
            par1.Clear();
            par1.Add(0, 0);
            while (q1.Count > 0)
            {
                v = q1.Dequeue();
                list1s = StrtoList(v);
                it_is_goal = (list1s[0].Count == ndisk) ||
                    (list1s[1].Count == ndisk) ||
                    (list1s[2].Count == ndisk);
                // FindIndex scans states linearly, so each expansion costs time proportional to
                // the number of states found so far.
                ip1 = FindIndex(v, states);
                List<string> temp = Neighbors(v);
                int it_count = temp.Count;
                for (int i = 0; i < it_count; i++)
                {
                    if (!visited.ContainsKey(temp[i]))
                        visited.Add(temp[i], false);
                    if (!visited[temp[i]])
                    {
                        states.Add(temp[i]);
                        q1.Enqueue(temp[i]);
                        visited[temp[i]] = true;
                        par1.Add(j, ip1);
                        j++;
                        if (it_is_goal) //reach the goal
                        {
                            stgoal = temp[i];
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lists every state reachable in one legal move. A rod is skipped when it is empty or when
        /// IsOrdered accepts it. Its top disk (the last in the list) may go onto an empty rod,
        /// counted as 10 so that it exceeds any disk index, or onto a larger top disk. Each move is
        /// applied to list1s, serialized and then undone, so list1s ends as it began.
        /// </summary>
        List<string> Neighbors(string st1)
        {
            list1s = StrtoList(st1);
            List<string> list1 = new List<string>();
            for (int i = 0; i < 3; i++)
            {
                if (list1s[i].Count == 0) continue;
                if (IsOrdered(list1s[i])) 
                    continue;
                int k0 = list1s[i].Last();
                int ii;
                for (int j = 0; j < 3; j++)
                {
                    if (i == j) continue;
                    if (list1s[j].Count > 0)
                        ii = list1s[j].Last();
                    else ii = 10;
                    if (k0 > ii) continue;
                    list1s[i].Remove(k0);
                    list1s[j].Add(k0);
                    list1.Add(Listtostr(list1s));
                    list1s[i].Add(k0);
                    list1s[j].Remove(k0);
                }
            }
            return list1;
        }
        /// <summary>
        /// Checks each entry against ndisk - 1 + i - n, where n is the last index. With ndisk 3,
        /// [2] passes, so no disk is moved off a rod that holds only the largest disk; [2,1] fails,
        /// because position 1 would need to hold 2.
        /// </summary>
        bool IsOrdered(List<int> list)
        {
            int n = list.Count - 1;
            for (int i = n; i >= 0; i--)
                if (list[i] != (ndisk - 1 + i - n)) return false;
            return true;
        }

        /// <summary>
        /// Linear search for an exact state string; returns -1 when it is absent.
        /// </summary>
        static int FindIndex(string st1, List<string> states)
        {
            for (int i = 0; i < states.Count; i++)
            {
                if (states[i].Equals(st1)) return i;
            }
            return -1;
        }

        /// <summary>
        /// Judges the last move by rebuilding the path from the new board. A path exactly one move
        /// shorter than before scores a point; anything else, including an equally long or a longer
        /// path, adds a mistake. For example, 7 moves left before and 6 after scores, while 7
        /// before and 8 after is a mistake.
        /// </summary>
        void UpdateNmis()
        {
            minmoveOld = minmove;
            Makestates2();
            minmove = states2.Count - 1;
            if (minmove + 1 == minmoveOld)
            {
                Play1("chord.wav");
                sc1++;
            }
            else
            {
                Play1("error.wav");
                nmistake++;
            }
        }

        /// <summary>
        /// Creates light-blue disks 0 to ndisk-1, where disk j is 20+20j wide and labelled j+1, and
        /// updates the level label. Slots from ndisk upward are left as they are.
        /// </summary>
        void SetDisks()
        {
            lbLevel.Content = "Level: " + lev.ToString();
            for (int j = ndisk - 1; j >= 0; j--)
            {
                double d = 20 + 20 * j;
                disk[j] = new Disk1(d, (j + 1).ToString(), Brushes.LightBlue);
                disk[j].MouseDown += Disk1_MouseDown;
                disk[j].Cursor = System.Windows.Input.Cursors.Hand;
            }
        }
        /// <summary>
        /// Top position of the held disk at the moment it was picked, used to drop it back on the
        /// same rod.
        /// </summary>
        double top0;
        /// <summary>
        /// Handles clicks on disks; only the top disk of a rod reacts, because the position digit
        /// in the Tag must equal the rod's disk count. The target rod is the third of the window
        /// under the pointer; for example, x at 70% of the width gives rod 2. The first click
        /// selects the disk and records its rod as the source, and a later click goes to
        /// TranslateDisk.
        /// </summary>
        private void Disk1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Disk1 db1 = (Disk1)sender;
            if (iselect < 0)
                top0 = Canvas.GetTop(db1);
            string st1 = (string)db1.Tag;
            int n1 = Convert.ToInt32(st1.Substring(0,1));
            int k = Convert.ToInt32(st1.Substring(2, 1));
            int k1 = Convert.ToInt32(st1.Substring(1, 1));
            int k2 = cv3[k1].Children.Count;
            if (k != k2)
                return;
            double d1 = e.GetPosition(win1).X;
            icv3new=Convert.ToInt32(Math.Floor(d1*3/xm));
            if (iselect < 0)
            {
                icv3old = Convert.ToInt32(st1.Substring(1, 1));
                iselect = n1;
                diskmoving = disk[n1];
            }
            else TranslateDisk();
        }

        /// <summary>
        /// Maximizes the window without borders, derives the cell size from the window's Width and
        /// Height, makes cv1 its content and hooks up the keyboard and mouse handlers.
        /// </summary>
        void Setwin1()
        {
            win1.WindowState = WindowState.Maximized;
            win1.WindowStyle = WindowStyle.None;
            win1.Title = "Hanoi Tower Game";
            xm = win1.Width;
            ym = win1.Height;
            dx1 = xm / nx;
            dy1 = ym / ny;
            win1.Content = cv1;
            win1.PreviewKeyDown += Win1_PreviewKeyDown;
            win1.MouseMove += Win1_MouseMove;
            win1.MouseDown += Win1_MouseDown;
            ImageBrush ib1 = new ImageBrush();
            ib1.ImageSource = new System.Windows.Media
                .Imaging.BitmapImage(new Uri("bg1.jpg", UriKind.Relative));
            win1.Background = ib1;
        }
        /// <summary>
        /// Clicks on the window, a rod canvas or the level label move the held disk to the rod last
        /// hovered, if it differs from the source.
        /// </summary>
        private void Win1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (iselect < 0|| icv3old==icv3new) return;
            TranslateDisk();
        }

        /// <summary>
        /// Keeps the held disk under the pointer. The disk is a child of its source rod canvas, so
        /// the window position is shifted by a third of the window per rod index and by roughly
        /// half the disk's width.
        /// </summary>
        private void Win1_MouseMove(object sender, MouseEventArgs e)
        {
            if (iselect < 0) return;
            diskmoving.Visibility = Visibility.Visible;
            double d0 =e.GetPosition(win1).X;
            double d1 = e.GetPosition(win1).Y;
            Canvas.SetLeft(diskmoving, d0 - 66 - icv3old * xm / 3 - iselect * 11);
            Canvas.SetTop(diskmoving, d1 - 100);
        }
        private void Win1_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.C)
                SolutionWindow.Hide(); 
            if (e.Key == Key.X) Exit1();
            if (e.Key.Equals(Key.M))
                Music1(1);
            if (e.Key.Equals(Key.S))
                Sounds1(1);
            if (e.Key == Key.H) Hint1();
        }

        /// <summary>
        /// Reads def.txt line by line: level, disk count, score, mistakes, sounds flag and music
        /// flag, then one comma-separated line per rod, from bottom to top. stinit is rebuilt from
        /// the trimmed rod lines in the state format. A missing file or a non-numeric line throws
        /// out of this method.
        /// </summary>
        void Readdef()
        {
            stinit = "";
            string st1;
            StreamReader sr1 = new StreamReader("def.txt");
            try
            {
                lev = Convert.ToInt32(sr1.ReadLine());
                ndisk = Convert.ToInt32(sr1.ReadLine());
                sc1 = Convert.ToInt32(sr1.ReadLine());
                nmistake = Convert.ToInt32(sr1.ReadLine());
                lbsc1.ToolTip = "9 is Allowable number of mistakes.\n" +
                    "Game over when you make 10 mistakes.\n" +
                    "Number of mistakes = " + nmistake.ToString();
                lbsc1.Content = "Score: " + sc1.ToString()
                    + " (" + nmistake + "/9)";
                isounds = Convert.ToInt32(sr1.ReadLine());
                imusic1 = Convert.ToInt32(sr1.ReadLine());
                for (int i = 0; i < 3; i++)
                {
                    st1 = sr1.ReadLine();
                    st1=st1.Trim();
                    string[] st2 = st1.Split(',');
                    list2[i] = new List<int>();
                    for (int k = 0; k < st2.Length; k++)
                    {
                        if (st2[k].Equals("")) continue;
                        list2[i].Add(Convert.ToInt32(st2[k]));
                    }
                    stinit += st1 + "\n";
                }
                sr1.Close();
            }
            finally{if (sr1 != null) sr1.Dispose();}
        }
        void Help1()
        {
            MessageBox.Show("Click to select or translate disk\n" +
                "Goal: Making Hanoi Tower.\n" +
                "Law: Only smaller disk can be on the bigger disk. \n" +
                "Use 'Menu / Show Solution Window' to see the solution way. \n" +
                "Press 'C' to close solution window.\n" +
                "Press 'M' to pause/play music.\n" +
                "Press 'S' to turn on/off sounds.\n" +
                "Press 'X' to exit.\n" +
                "Press 'H' to see hint.\n" +
                "Game over when you make 10 mistakes.\n" +
                "Game will be saved to continue next time.\n" +
                "Enjoy your game.",
                "Hanoi Tower Game");
        }

        /// <summary>
        /// Flips the sounds flag and relabels the fourth menu item, which the click handler matches
        /// by its first word. Play1 checks the flag before each sound; k &gt; 0 also shows a
        /// confirmation.
        /// </summary>
        void Sounds1(int k)
        {
            isounds = -isounds;
            if (isounds == 1)
            {
                ((MenuItem)cm0.Items[3]).Header = "Sounds off (S)";
                if (k > 0)
                    MessageBox.Show("Press 'S' agian to Sounds off", "Sounds On");
            }
            else
            {
                ((MenuItem)cm0.Items[3]).Header = "Sounds on (S)";
                if (k > 0)
                    MessageBox.Show("Press 'S' agian to Sounds on", "Sounds Off");
            }

        }
        /// <summary>
        /// Flips the music flag, pausing or resuming the background player, and relabels the fifth
        /// menu item; k &gt; 0 also shows a confirmation.
        /// </summary>
        void Music1(int k)
        {
            imusic1 = -imusic1;
            if (imusic1 == 1)
            {
                mp0.Play();
                ((MenuItem)cm0.Items[4]).Header = "Music off  (M)";
                if (k > 0)
                    MessageBox.Show("Press 'M' agian to music off", "Music On");

            }
            else
            {
                mp0.Pause();
                ((MenuItem)cm0.Items[4]).Header = "Music on  (M)";
                if (k > 0)
                    MessageBox.Show("Press 'M' agian to music on", "Music Off");
            }
        }

        /// <summary>
        /// Builds the twelve-item context menu. Sounds1, Music1 and the autoplay routines address
        /// items 3, 4 and 8 by index, so the order here must stay as it is.
        /// </summary>
        void Setmenu()
        {
            cm0.FontSize = 22;
            cm0.Foreground = Brushes.Blue;
            for (int i = 0; i < 12; i++)
            {
                MenuItem cmi = new MenuItem();
                cmi.Click += Cmi1_Click;
                cmi.Background = Brushes.White;
                string st1 = "";
                if (i == 0) st1 = "About";
                if (i == 1) st1 = "Help";
                if (i == 2) st1 = "Hint";
                if (i == 3) st1 = "Sounds off (S)";
                if (i == 4) st1 = "Music off (M)";
                if (i == 5) st1 = "Show Solution Window";
                if (i == 6) st1 = "Show Scores";
                if (i == 7) st1 = "Change Music";
                if (i == 8) st1 = "Start Autoplay";
                if (i == 9) st1 = "New Game";
                if (i == 10) st1 = "Change Background Image";
                if (i == 11) st1 = "Exit";
                cmi.Header = st1;
                cm0.Items.Add(cmi);
            }
        }
        /// <summary>
        /// Dispatches on the item's current header text, so headers changed at run time must keep
        /// matching. Start Autoplay and Stop Autoplay are matched exactly; the music and sounds
        /// items are matched by their first word.
        /// </summary>
        void Cmi1_Click(object sender, RoutedEventArgs e)
        {
            MenuItem cmi1 = (MenuItem)sender;
            string st1 = (string)cmi1.Header;
            if (st1.Equals("Show Solution Window"))
                ShowSolutionWindow();
            if (st1.Equals("Change Background Image"))
                ChangeBackgroundImage1();
            if (st1.Equals("Start Autoplay"))
                StartAutoplay1();
            if (st1.Equals("Stop Autoplay"))
                StopAutoplay1();
            if (st1.Equals("New Game"))
                Newgame(1);
            if (st1.Equals("Show Scores"))
                ShowScores1();
            if (st1.Equals("Exit"))
                Exit1();
            if (st1.Equals("About"))
                MessageBox.Show("This App was developed\n by G.R.Ralbetra,\n" +
                    "in Shiraz, Iran,\non Nov. 12, 2024.",
                    "Hanoi Tower Game");
            if (st1.Equals("Help"))
                Help1();
            if (st1.Equals("Hint"))
                Hint1();
            if (st1.StartsWith("Music"))
                Music1(1);
            if (st1.StartsWith("Sounds"))
                Sounds1(1);
            if (st1.Equals("Change Music"))
                ChangeMusic1();
        }

        /// <summary>
        /// Saves the level, disk count, start state and path length so that StopAutoplay1 can
        /// restore the player's game, then recomputes the path and starts stepping from state 0.
        /// </summary>
        void StartAutoplay1()
        {
            lev1 = lev;
            ndisk1 = ndisk;
            stinit1 = stinit;
            minmoveOld = minmove;
            ((MenuItem)cm0.Items[8]).Header = "Stop Autoplay";
            step1 = 0;
            Makestates2();
            Autotimer.Start();
        }
        /// <summary>
        /// Restores the saved game: recreates the blue disks for the saved disk count, reloads
        /// list2 from the saved start state, redraws it and reapplies the green marking.
        /// </summary>
        void StopAutoplay1()
        {
            lev = lev1;
            ndisk = ndisk1;
            SetDisks();
            stinit=stinit1;
            list2 = StrtoList(stinit);
            FillStp1(stinit);
            ((MenuItem)cm0.Items[8]).Header = "Start Autoplay";
            Autotimer.Stop();
            minmove = minmoveOld;
            GreenGood();
        }

        /// <summary>
        /// Uses the chosen file as the window background; cancelling leaves the background
        /// unchanged.
        /// </summary>
        void ChangeBackgroundImage1()
        {
            OpenFileDialog dlg1 = new OpenFileDialog();
            if (dlg1.ShowDialog().Equals(true))
            {
                string st1 = dlg1.FileName; 
                ImageBrush ib1 = new ImageBrush();
                ib1.ImageSource = new System.Windows.Media
                    .Imaging.BitmapImage(new Uri(st1, UriKind.Absolute));
                win1.Background = ib1;
            }
        }
        /// <summary>
        /// Replaces the background track; Mp0_MediaEnded keeps looping the new one.
        /// </summary>
        void ChangeMusic1()
        {

            OpenFileDialog dlg1 = new OpenFileDialog();
            if (dlg1.ShowDialog().Equals(true))
            {
                string st1 = dlg1.FileName;
                Uri uri1 = new Uri(st1, UriKind.Absolute);
                mp0.Open(uri1);
                mp0.Play();
            }
        }

        /// <summary>
        /// Recomputes the path from the current board and starts the flashing hint from step 0.
        /// </summary>
        void Hint1()
        {
            step1 = 0;
            Makestates2();
            Hinttimer.Start();
        }
        /// <summary>
        /// With k &gt; 0, saves the score and restarts at level 1 with three disks; with k == 0,
        /// goes up one level, adding a disk when NDisk says so. Both then build a random layout and
        /// its shortest path.
        /// </summary>
        void Newgame(int k)
        {
            if (k > 0)
            {
                SaveScore();
                sc1 = 0;
                nmistake = 0;
                lev = 1;
                ndisk = 3;
                lbLevel.Content = "Level: " + lev.ToString();
                lbsc1.Content = "Score: " + sc1.ToString()
                    + " (" + nmistake + "/9)";
            }
            if (k == 0)
            {
                lev++;
                ndisk = NDisk();
            }
            SetDisks();
            Fillcv3Rand();
            Makestates2();
            minmove = states2.Count - 1;
        }

        /// <summary>
        /// Appends a four-line record (date, time, score and separator line) that ShowScores1 reads
        /// back four lines at a time.
        /// </summary>
        void SaveScore()
        {
            using (StreamWriter sw1 = new StreamWriter("scores.txt", true))
            {
                sw1.WriteLine(DateTime.Now.ToShortDateString());
                sw1.WriteLine(DateTime.Now.ToShortTimeString());
                sw1.WriteLine(sc1.ToString());
                sw1.WriteLine("------------------------------------");
                sw1.Close();
            }
        }

        /// <summary>
        /// Lists the path steps as state text with a step number, stopping at the goal state.
        /// </summary>
        void ShowSolutionWindow()
        {
            Makestates2();
            lbx2.Items.Clear();
            for (int i = 0; i < states2.Count; i++)
            {
                lbx2.Items.Add(states2[i] + "Step: " + i.ToString());
                if (states2[i].Equals(stgoal))
                    break;
            }
            SolutionWindow.Show();
        }

        /// <summary>
        /// Writes def.txt in the order Readdef reads it, then shuts down. Listtostr ends every rod
        /// with a newline and WriteLine adds one more, which leaves a trailing blank line that
        /// Readdef never reads.
        /// </summary>
        void Exit1()
        {
            using (StreamWriter sw1 = new StreamWriter("def.txt"))
            {
                sw1.WriteLine(lev);
                sw1.WriteLine(ndisk);
                sw1.WriteLine(sc1);
                sw1.WriteLine(nmistake);
                sw1.WriteLine(isounds);
                sw1.WriteLine(imusic1);
                string st1 = Listtostr(list2);
                sw1.WriteLine(st1);
                sw1.Close();
            }
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Lays out the score label, the help and menu buttons, the date label, the clock and alarm
        /// labels over two faint ellipses, and the level label. It then sets up the 6-second
        /// font-size animation, from 122 to 33, that Check1 plays when a level is finished.
        /// </summary>
        void Setlabels()
        {
             Setlb1(lbsc1, xm*7/18, xm/3, 22, ym / 5, 33, 
                "Score: " + sc1.ToString()+" ("+nmistake+"/9)", Brushes.Green);
            lbsc1.ToolTip = "9 is Allowable number of mistakes.\n" +
                "Game over when you make 10 mistakes.\n" +
                "Number of mistakes = " + nmistake.ToString();
            Setlb1(lbhelp1, xm - 99, 33, 22, 33, 
                33, "", Brushes.Blue);
            lbhelp1.Cursor = System.Windows.Input.Cursors.Hand;
            lbhelp1.MouseDown += Lbhelp1_MouseDown;
            ImageBrush imb1 = new ImageBrush();
            imb1.ImageSource = new System.Windows
                .Media.Imaging.BitmapImage(new Uri("help.jpg", UriKind.Relative));
            lbhelp1.Background = imb1;
            lbhelp1.Style = (Style)win1.FindResource("cr10");
            Setlb1(lbmenu, xm - 55, 33, 22, 33, 
                33, "", Brushes.Blue);
            lbmenu.Cursor = System.Windows.Input.Cursors.Hand;
            imb1 = new ImageBrush();
            imb1.ImageSource = new System.Windows.Media
                .Imaging.BitmapImage(new Uri("menu.png", UriKind.Relative));
            lbmenu.Background = imb1;
            lbmenu.MouseDown += Lbmenu_MouseDown;
            lbmenu.Style = (Style)win1.FindResource("cr10");
            Setlb1(lbdate, xm*2/3, xm/4,22, 55, 
                22,"date", Brushes.Green);
            lbdate.Cursor = System.Windows.Input.Cursors.Hand;
            lbdate.MouseDown += Lbdate_MouseDown;
            lbdate.Content = DateTime.Now.ToLongDateString();
            Ellipse el1 = new Ellipse();
            el1.Width = 122; el1.Height = 72;
            el1.Fill = Brushes.Yellow; el1.StrokeThickness = 3;
            el1.Stroke = Brushes.DarkGreen;
            Canvas.SetLeft(el1, 0);
            Canvas.SetTop(el1, 11);
            cv1.Children.Add(el1);
            el1.OpacityMask = Brushes.Beige;
            el1.Opacity = 0.3;
            Setlb1(lbtime, 0, 122, 26, 44, 
                19, "time", Brushes.Green);
            lbtime.FontWeight = FontWeights.Bold;
            lbtime.Cursor = System.Windows.Input.Cursors.Hand;
            lbtime.MouseDown += Lbtime_MouseDown;
            el1 = new Ellipse();
            el1.Width = 122; el1.Height = 72;
            el1.Fill = Brushes.Yellow; el1.StrokeThickness = 3;
            el1.Stroke = Brushes.DarkGreen;
            Canvas.SetLeft(el1, xm/9);
            Canvas.SetTop(el1, 11);
            cv1.Children.Add(el1);
            el1.OpacityMask = Brushes.Beige;
            el1.Opacity = 0.3;
            Setlb1(lbatime, xm/9, 122, 26, 44, 
                19, "Alarm Time", Brushes.Green);
            lbatime.FontWeight = FontWeights.Bold;
            lbatime.Cursor = System.Windows.Input.Cursors.Hand;
            lbatime.ToolTip = "Click to set Alarm Time";
            altime = DateTime.Now.AddMinutes(30).ToLongTimeString();
            lbatime.MouseUp += Lbatime_MouseUp;
            Setlb1(lbLevel, 7, xm / 3, 66, ym / 5, 33,
                "Level: " + lev.ToString(), Brushes.Blue);
            lbLevel.MouseDown += Win1_MouseDown;

            lbani.Duration = TimeSpan.FromSeconds(6);
            lbani.From = 122;
            lbani.To = 33;
        }

        /// <summary>
        /// Speaks the time currently shown by the clock label.
        /// </summary>
        private void Lbtime_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ss1.Speak("it is " + lbtime.Content.ToString());
        }

        DoubleAnimation lbani = new DoubleAnimation();
        /// <summary>
        /// Refreshes the picker so its times start from now, then shows it.
        /// </summary>
        private void Lbatime_MouseUp(object sender, MouseButtonEventArgs e)

        { 
            FillATimes();
            lbxAtime.Visibility = Visibility.Visible;
        }

        private void Lbhelp1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Help1();
            
        }

        /// <summary>
        /// Toggles the date label between the long Gregorian date and Persian calendar text built
        /// from the year, weekday name, day of month and month name.
        /// </summary>
        private void Lbdate_MouseDown(object sender, MouseButtonEventArgs e)
        {
            idate = -idate;
            if (idate < 0)
            {
                string st1 = pc1.GetYear(DateTime.Now).ToString();
                st1 += " " + PersianDayName(pc1.GetDayOfWeek(DateTime.Now).ToString());
                st1 += "  " + pc1.GetDayOfMonth(DateTime.Now).ToString();
                st1 += "  " + PersianMonthName(pc1.GetMonth(DateTime.Now));
                lbdate.Content = st1;
            }
            else
                lbdate.Content = DateTime.Now.ToLongDateString();
        }

        /// <summary>
        /// Maps a Persian calendar month number to its name; 1 and any value outside 2 to 12 give
        /// the first month's name.
        /// </summary>
        string PersianMonthName(int m)
        {
            string st1 = "فروردین";
            if (m == 2) st1 = "اردیبهشت";
            if (m == 3) st1 = "خرداد";
            if (m == 4) st1 = "تیر";
            if (m == 5) st1 = "مرداد";
            if (m == 6) st1 = "شهریور";
            if (m == 7) st1 = "مهر";
            if (m == 8) st1 = "آبان";
            if (m == 9) st1 = "آذر";
            if (m == 10) st1 = "دی";
            if (m == 11) st1 = "بهمن";
            if (m == 12) st1 = "اسفند";
            return st1;
        }

        /// <summary>
        /// Maps an English DayOfWeek name to a Persian weekday name; Saturday and any other text
        /// fall through to the default.
        /// </summary>
        private string PersianDayName(string wdn)
        {
            string st1 = "شنبه";
            if (wdn == "Sunday") st1 = "یک شنبه";
            if (wdn == "Monday") st1 = "دو شنبه";
            if (wdn == "Tuesday") st1 = "سه شنبه";
            if (wdn == "Wednesday") st1 = "چهار شنبه";
            if (wdn == "Thursday") st1 = "پنج شنبه";
            if (wdn == "Friday") st1 = "جمعه";
            return st1;
        }

        private void Lbmenu_MouseDown(object sender, MouseButtonEventArgs e)
        {
            cm0.IsOpen = true;
        }

        /// <summary>
        /// Plays a sound effect from the sounds folder on the shared effects player, replacing
        /// whatever it was playing; it does nothing while sounds are off.
        /// </summary>
        void Play1(string st1)
        {
            if (isounds < 0) return;
            mp1.Open(new Uri("sounds\\" + st1, UriKind.Relative));
            mp1.Play();
        }
        /// <summary>
        /// Rewinds and restarts the background track so that it loops.
        /// </summary>
        private void Mp0_MediaEnded(object sender, EventArgs e)
        {
            mp0.Position = new TimeSpan(0);
            mp0.Play();
        }

        /// <summary>
        /// Sizes, fills and positions a label and adds it to the main canvas.
        /// </summary>
        void Setlb1(Label lb1, double left, double w1, double top, double h1,
            int fs1, string text, SolidColorBrush br1)
        {
            lb1.Width = w1; lb1.Height = h1; lb1.Content = text;
            lb1.FontSize = fs1; lb1.Foreground = br1;
            Canvas.SetLeft(lb1, left);
            Canvas.SetTop(lb1, top);
            cv1.Children.Add(lb1);
        }

        /// <summary>
        /// Reads scores.txt twice: first to count the four-line records, then to collect each
        /// record's date, time and score, skipping the separator line.
        /// </summary>
        void ShowScores1()
        {
            int n = 0;
            if (!File.Exists("scores.txt"))
            {
                MessageBox.Show("There is no saved score.", "no saved score");
                return;
            }
            using (StreamReader sr1 = new StreamReader("scores.txt"))
            {
                while (!sr1.EndOfStream)
                {
                    for (int i = 0; i < 4; i++) sr1.ReadLine();
                    n++;
                }
                sr1.Close();
            }
            string[] d1 = new string[n];
            string[] t1 = new string[n];
            n = 0;
            List<string> list1 = new List<string>();
            using (StreamReader sr1 = new StreamReader("scores.txt"))
            {
                while (!sr1.EndOfStream)
                {
                    d1[n] = sr1.ReadLine();
                    t1[n] = sr1.ReadLine();
                    list1.Add(sr1.ReadLine());
                    sr1.ReadLine();
                    n++;

                }
                sr1.Close();
            }
            showScoresWindow(d1, t1, list1);
        }
        /// <summary>
        /// Formats each score as six zero-padded digits followed by the date and time, so a plain
        /// text sort orders the entries by score; for example, 42 becomes "000042D:...". Sorting
        /// and then reversing puts the highest score first. n1 is one more than the record count
        /// and limits the rows that are filled.
        /// </summary>
        void showScoresWindow(string[] d1, string[] t1,List<string> s1)
        {
            Window win2 = new Window();
            int i;
            int n1 = d1.Length + 1;
            int n = n1 - 1;
            List<string> list1 = new List<string>();
            for (i = 0; i < n; i++)
            {
                string st1 = string.Format("{0:d6}",Convert.ToInt32(s1[i]));
                st1 += "D:" + d1[i] + "T:" + t1[i];
                list1.Add(st1);
            }
            list1.Sort(); 
            list1.Reverse();
            win2.Title = "10 Top Scores";
            win2.Width = 630;
            win2.Height = 410;
            Grid grsc1 = new Grid();
            for (i = 0; i < 4; i++)
                grsc1.ColumnDefinitions.Add(new ColumnDefinition());
            grsc1.ColumnDefinitions[0].Width = new GridLength(44);
            for (i = 0; i < 11; i++)
                grsc1.RowDefinitions.Add(new RowDefinition());
            setlb_scores(grsc1, list1, n1);
            win2.Content = grsc1;
            win2.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            win2.ShowDialog();
        }
        /// <summary>
        /// Fills a 4 by 11 grid of labels. Row 0 holds the headers, column 0 the ranks 1 to 10, and
        /// row k the k-th best record while k is below n, so at most ten records appear. The score,
        /// date and time are cut from the text around the "D:" and "T:" markers.
        /// </summary>
        void setlb_scores(Grid grsc1, List<string> list1, int n)
        {
            for (int j = 0; j < 4; j++)
                for (int k = 0; k < 11; k++)
                {
                    lb_sc[j, k] = new Label();
                    lb_sc[j, k].FontSize = 20;
                    lb_sc[j, k].Foreground = Brushes.Blue;
                    if (k == 0) lb_sc[j, k].Foreground = Brushes.Green;
                    lb_sc[j, k].BorderBrush = Brushes.Blue;
                    lb_sc[j, k].BorderThickness = new Thickness(1);
                    if (k == 0) lb_sc[j, k].Background = Brushes.Beige;
                    lb_sc[j, k].HorizontalContentAlignment = HorizontalAlignment.Center;
                    grsc1.Children.Add(lb_sc[j, k]);
                    Grid.SetRow(lb_sc[j, k], k);
                    Grid.SetColumn(lb_sc[j, k], j);
                }
            lb_sc[1, 0].Content = "Score";
            lb_sc[2, 0].Content = "Date";
            lb_sc[3, 0].Content = "Time";
            for (int k = 0; k < 11; k++)
            {
                if (k > 0) lb_sc[0, k].Content = k.ToString();
                if (k > 0 && k < n)
                {
                    string st1 = list1[k-1];
                    lb_sc[1, k].Content = Convert.ToInt32(
                        st1.Substring(0, st1.IndexOf("D"))).ToString();
                    lb_sc[2, k].Content = 
                        st1.Substring(st1.IndexOf("D") + 2,
                        st1.IndexOf("T") - st1.IndexOf("D") -2);
                        lb_sc[3, k].Content = st1.Substring(st1.IndexOf("T") + 2);
                }
            }
        }
    }
    
}
