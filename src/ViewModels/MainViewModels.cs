/*
 * Backs the main window with bindable IP, port and folder inputs. It starts and stops a Server
 * through two commands and appends each string the server reports to an observable list. The
 * private run flag gates both commands: the start command clears it and the stop command sets it
 * again. CanExectue has to run before Exectue, because only CanExectue parses the IPadd and IPprot
 * values that Exectue hands to the server.
 */
using 简易静态服务器.Code;
using 简易静态服务器.Commands;
using 简易静态服务器.Models;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Net;
using System.Windows;
using System.Windows.Input;

namespace 简易静态服务器.ViewModels
{
    public class MainViewModels : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged; each setter passes its own property name so that bindings
        /// refresh.
        /// </summary>
        protected void OnChanged(PropertyChangedEventArgs args)
        {
            this.PropertyChanged?.Invoke(this, args);
        }

        public ObservableCollection<MainClass> MainClass
        {
            get {
                return mainclass;
            }
            set
            {
                mainclass = value;
                OnChanged(new PropertyChangedEventArgs("MainClass"));
            }
        }
        /// <summary>
        /// The constructor and both command actions write the run field directly, so no change
        /// notification is raised for Run; the commands also read the field.
        /// </summary>
        bool run;
        public bool Run{
            get => run;
            set {
                run = value;
           
                OnChanged(new PropertyChangedEventArgs("Run"));
            }
        }
        private bool input;
        public bool Input {
            get => input;
            set {
                input = value;
              
                OnChanged(new PropertyChangedEventArgs("Input"));
            }
        }
        private string ip;
        public string IP {
            get => ip;
            set{
                ip = value;
            
                OnChanged(new PropertyChangedEventArgs("IP"));
            }
        }

        private string prot;
        public string Prot
        {
            get {
                return prot;
            }
            set
            {
                prot = value;
                OnChanged(new PropertyChangedEventArgs("Prot"));
            }
        }

        private string fileurl;
        public string FileUrl
        {
            get {
                return fileurl;
            }
            set
            {
                fileurl = value;
                OnChanged(new PropertyChangedEventArgs("FileUrl"));
            }
        }

        IPAddress IPadd;
        int IPprot;
        ObservableCollection<MainClass> mainclass = new ObservableCollection<MainClass>();
        Server server;
        public MainViewModels()
        {
            // Default port text, which is only parsed when the start command is checked.
            this.Prot = "80";
            this.server = new Server();
            this.server.OnStocketStringChange += Server_OnStocketStringChange;
            // Replaces the collection made by the field initializer and raises a change
            // notification for MainClass.
            this.MainClass = new ObservableCollection<MainClass>();
            this.run = true;
            this.input = true;
        }

        public ICommand StatrCommand
        {
            get
            {
                // Every read of this property builds a new command object.
                return new MainCommand(Exectue, CanExectue);
            }
        }
       
        public ICommand StopCommand
        {
            get
            {
                return new MainCommand(Exectue2, CanExectue2);
            }
        }

        bool CanExectue2(object arg)
        {
            if (this.run == false)
            {
                return true;
            }
            return false;
        }

        void Exectue2()
        {
            this.server.Stop();
            this.run = true;
            // Input is set through its property so the view is notified; run is set through its
            // field.
            this.Input = true;
        }

        private void Server_OnStocketStringChange(string sender)
        {
            // The list is changed through the application dispatcher so the bound collection is
            // updated on the UI thread.
            Application.Current.Dispatcher.Invoke(() => {
                this.MainClass.Add(new MainClass { StocketSting = sender });
            });
        }

        bool CanExectue(object obj)
        {
            if (this.run)
            {
                if (IPAddress.TryParse(this.IP, out IPadd) && int.TryParse(this.Prot, out IPprot)&&System.IO.Directory.Exists(this.FileUrl))
                    return true;
                else
                    return false;
            }
            return false;
        }

       
        void Exectue()
        {
            // Uses the address and port parsed during the last CanExectue call, and passes 10 as
            // the third argument.
            this.server.Start(IPadd, IPprot, 10,this.FileUrl);
            this.run = false;
            this.Input = false;
        }
    }
}
