using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

using MelviRix.Log;
using MelviRix.Math;
using MelviRix.Data.Core;

namespace MelviRix.Math
{
    /// <summary>
    /// Interaction logic for MathExpressionEditor.xaml
    /// </summary>
    public partial class MathExpressionEditor : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Calculator class
        /// </summary>
        private MathCalculationEx calculator;

        /// <summary>
        /// Channel view item list
        /// </summary>
        public ObservableCollection<TagInfoViewItem> ChannelViewItems { get; private set; }

        /// <summary>
        /// Constant view item list
        /// </summary>
        public ObservableCollection<VariableViewItem> ConstViewItems { get; private set; }

        /// <summary>
        /// Pointer of the function variables
        /// </summary>
        public IFunction Func { get; private set; }

        /// <summary>
        /// Name of the function
        /// </summary>
        public string FuncName
        {
            get
            {
                // Func is null until a function is picked from the menu, so these bindings show
                // nothing until then.
                return Func?.Name;
            }
        }

        /// <summary>
        /// Interface code of the function
        /// </summary>
        public string FuncInterface
        {
            get
            {
                return Func?.InterfaceDesc;
            }
        }

        /// <summary>
        /// Description of the function
        /// </summary>
        public string FuncDes
        {
            get
            {
                return Func?.Description;
            }
        }

        /// <summary>
        /// Parameters of the function
        /// </summary>
        public ObservableCollection<ParameterViewItem> ParamViewItems { get; private set; }

        /// <summary>
        /// Visibility of function description, return hidden if parameter Func is null
        /// </summary>
        public Visibility FuncDesVisibility
        {
            get
            {
                if (Func == null)
                {
                    // Hidden rather than Collapsed, so the description panel keeps its space and
                    // the layout does not move when a function is first picked.
                    return Visibility.Hidden;
                }
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Pointer of the editing box
        /// </summary>
        private TextBox editingTextBox;

        /// <summary>
        /// Caret index of the editing box
        /// </summary>
        private int editingTextBoxCaretIndex = -1;

        /// <summary>
        /// Constructor
        /// </summary>
        public MathExpressionEditor()
        {
            // The collections are created before Setup so the bindings have targets; DataContext
            // is only set at the end of Setup.
            InitializeComponent();

            ChannelViewItems = new ObservableCollection<TagInfoViewItem>();
            ConstViewItems = new ObservableCollection<VariableViewItem>();
            ParamViewItems = new ObservableCollection<ParameterViewItem>();
        }

        /// <summary>
        /// Setup the editor
        /// </summary>
        /// <param name="calculator">Data calculator</param>
        /// <param name="tags">Tag information</param>
        /// <param name="values">Constant values</param>
        /// <param name="expression">Expression text</param>
        public void Setup(MathCalculationEx calculator, List<TagInfo> tags, List<Variable> values, string expression = "") 
        {
            // Setup must run before any text is typed, because OnExpressionChanged and
            // ValidMathExpression call the calculator without a null check.
            this.calculator = calculator;

            // make the menu for function list
            btnSelectFunc.ContextMenu = MakeFunctionMenu(calculator.FunctionList);

            // setup channel view item list
            ChannelViewItems.Clear();
            foreach (TagInfo tag in tags)
            {
                ChannelViewItems.Add(new TagInfoViewItem(tag));
            }

            // setup constant view item list
            ConstViewItems.Clear();
            foreach (Variable val in values)
            {
                ConstViewItems.Add(new VariableViewItem(val));
            }

            // setup expression text
            tbExpression.Text = expression;

            // DataContext is set last, after the collections and the text are filled, so the
            // bindings read the finished state.
            DataContext = this;
        }

        /// <summary>
        /// Get the epression text form editor
        /// </summary>
        /// <returns></returns>
        public string GetMathExpression() { return tbExpression.Text; }

        /// <summary>
        /// Check whether the expression is valid, an empty expression is accepted
        /// </summary>
        /// <param name="checkMessage">Error message if return false</param>
        /// <returns>True if it's a valid expression, otherwise false</returns>
        public bool ValidMathExpression(out string checkMessage)
        {
            checkMessage = "";

            bool bReturn;
            object objReturn;
            // An empty expression is accepted without asking the calculator; the bool and object
            // results of the check are not used.
            return tbExpression.Text.Length <= 0 || calculator.ValidMathExpression(tbExpression.Text, out checkMessage, out bReturn, out objReturn);
        }

        /// <summary>
        /// Event when variable number was clicked, show a menu page for varialble number selecting
        /// </summary>
        /// <param name="sender">pointer of button</param>
        /// <param name="e">event parameter</param>
        private void OnVariableNoClicked(object sender, RoutedEventArgs e)
        {
            TagInfoViewItem tagInfo = dgChannel.SelectedItem as TagInfoViewItem;
            // Nothing is inserted until some textbox has had focus, because the insert target
            // comes from the focus events.
            if (editingTextBox != null && tagInfo != null)
            {
                InputStringToExpression(tagInfo.VariableNo);
            }
        }

        /// <summary>
        /// When the button for Tag selected, a tag no will be inserted into editing textbox
        /// </summary>
        /// <param name="sender">pointer of button</param>
        /// <param name="e">event parameter</param>
        private void OnTagNoClicked(object sender, RoutedEventArgs e)
        {
            TagInfoViewItem tagInfo = dgChannel.SelectedItem as TagInfoViewItem;
            if (editingTextBox != null && tagInfo != null)
            {
                // if the editingTextbox is not in parameter grid
                if (editingTextBox == tbExpression)
                {
                    // In the main expression a tag is referred to by its number, written as
                    // tag("TagNo").
                    InputStringToExpression(string.Format("tag(\"{0}\")", tagInfo.TagNo));
                }
                // if the editingTextbox is in parameter grid
                else
                {
                    // get current variable description
                    var desc = (dgParam.SelectedItem as ParameterViewItem)?.Value;

                    // if it described an array, then input the parameter as part of array(must be numbir), or else input as a normal string text
                    if (desc != null)
                    {
                        if (desc.Type == ParamTypes.TAG)
                        {
                            // For a TAG type parameter the numeric tag index is inserted instead
                            // of the tag text.
                            InputStringToExpression(tagInfo.Tag.index.ToString());
                        }
                        else
                        {
                            InputStringToExpression(string.Format("tag(\"{0}\")", tagInfo.TagNo));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Event when variable value name was clicked, show a menu page for variable value selecting
        /// </summary>
        /// <param name="sender">pointer of button</param>
        /// <param name="e">event parameter</param>
        private void OnConstNameClicked(object sender, RoutedEventArgs e)
        {
            VariableViewItem varItem = dgConst.SelectedItem as VariableViewItem;
            if (editingTextBox != null && varItem != null)
            {
                InputStringToExpression(varItem.Value.Name);
            }
        }

        /// <summary>
        /// When the function select button was clicked, show all of the functions in a menu
        /// </summary>
        /// <param name="sender">Pointer of button</param>
        /// <param name="e">Event argument</param>
        private void OnSelectFunction(object sender, RoutedEventArgs e)
        {
            // show the menu
            ContextMenu contextMenu = btnSelectFunc.ContextMenu;
            // The menu is opened by code on a normal click, so it must be anchored to the button,
            // otherwise it opens at the mouse.
            contextMenu.PlacementTarget = btnSelectFunc;
            contextMenu.IsOpen = true;

            // mark as handled
            e.Handled = true;
        }

        /// <summary>
        /// When the function was selected form the menu
        /// </summary>
        /// <param name="sender">Pointer of the selected menuitem</param>
        /// <param name="e">Event argument</param>
        private void OnFunctionSelected(object sender, RoutedEventArgs e)
        {
            // get the selected function
            IFunction func = (sender as MenuItem).Tag as IFunction;

            // update function variable
            Func = func;

            // update parameters of the fucntion
            ParamViewItems = new ObservableCollection<ParameterViewItem>();
            // A new collection is built rather than cleared, so ParamViewItems has to be raised
            // below for the grid to pick it up.
            foreach (var param in func.Variables)
            {
                ParamViewItems.Add(new ParameterViewItem(param));
            }

            // notify changed message
            OnPropertyChanged("FuncName");
            OnPropertyChanged("FuncInterface");
            OnPropertyChanged("FuncDes");
            OnPropertyChanged("ParamViewItems");
            OnPropertyChanged("FuncDesVisibility");
        }

        /// <summary>
        /// Clear the content of expression editor
        /// </summary>
        /// <param name="sender">Sender pointer</param>
        /// <param name="e">Argument of the event</param>
        private void OnClearFunction(object sender, RoutedEventArgs e)
        {
            tbExpression.Text = "";
        }

        /// <summary>
        /// Insert the selected function to the tail of expression editor
        /// </summary>
        /// <param name="sender">Sender pointer</param>
        /// <param name="e">Argument of the event</param>
        private void OnInsertFunction(object sender, RoutedEventArgs e)
        {
            if (Func != null)
            {
                // Any pending cell edit is committed first, so the value being typed is included
                // in the composed call.
                dgParam.CommitEdit();
                // The function is always appended at the end of the text, not at the caret.
                tbExpression.Text = tbExpression.Text + Func.CompositeFunction();
            }
        }

        /// <summary>
        /// Event for expression changed, check whether it's a valid expression
        /// </summary>
        /// <param name="sender">Sender pointer</param>
        /// <param name="e">Event argument</param>
        private void OnExpressionChanged(object sender, TextChangedEventArgs e)
        {
            string msg;
            bool type;
            object result;
            // This runs on every keystroke and only changes the text colour to show validity; the
            // text itself is never changed.
            if (calculator.ValidMathExpression(tbExpression.Text, out msg, out type, out result))
            {
                tbExpression.Foreground = Brushes.Black;
            }
            else
            {
                tbExpression.Foreground = Brushes.Red;
            }
        }

        /// <summary>
        /// Receive the event of textbox got focus, configure the current editing textbox
        /// </summary>
        /// <param name="sender">Pointer of the textbox that got the focus event</param>
        /// <param name="e">Event argument</param>
        private void OnTextBoxGotFocus(object sender, RoutedEventArgs e)
        {
            editingTextBox = sender as TextBox;
        }

        /// <summary>
        /// Receive the event of textbox lost focus, configure editingTextBoxCaretIndex
        /// </summary>
        /// <param name="sender">>Pointer of the textbox that lost the focus event</param>
        /// <param name="e">Event argument</param>
        private void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            TextBox lostTextBox = sender as TextBox;
            editingTextBox = lostTextBox;
            // The caret is stored on losing focus, because clicking a button takes the focus away
            // before the click handler runs.
            editingTextBoxCaretIndex = lostTextBox.CaretIndex;
        }

        /// <summary>
        /// Receive the click event from almost all of the char buttons, get the information of the code which button want to input and push it to expression
        /// </summary>
        /// <param name="sender">Pointer of the clicked button</param>
        /// <param name="e">Event argument</param>
        private void OnInputBtnClicked(object sender, RoutedEventArgs e)
        {
            Button clickedButton = sender as Button;
            InputStringToExpression(clickedButton.Tag as string);
        }

        /// <summary>
        /// Event for interface INotifyPropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Send notify of property changed
        /// </summary>
        /// <param name="name">name of changed property</param>
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Make a context menu for all of the functions
        /// </summary>
        /// <param name="functions">All of functions in a list</param>
        /// <returns>Menu of all of the functions, it's a tree structure</returns>
        private ContextMenu MakeFunctionMenu(List<IFunction> functions)
        {
            ContextMenu rootMenu = new ContextMenu();

            // header is category, and only last header will be connected with the function
            char[] inSplit = { '/' };    // delimiter
            // The category is split on '/' and only the first four levels are used; a deeper level
            // such as "a/b/c/d/e" still puts the function under "d".
            foreach (var func in functions)
            {
                // split header into array
                var headers = func.Category.Split(inSplit);

                MenuItem subMenu = null;
                // Split always returns at least one element, even for an empty category, so the
                // first level always exists.
                if (headers.Length > 0)
                {
                    subMenu = FindMenu(rootMenu.Items, headers[0]);
                    if (subMenu == null)
                    {
                        subMenu = new MenuItem() { Header = headers[0] };
                        rootMenu.Items.Add(subMenu);
                    }
                }

                var parentMenu = subMenu;
                if (headers.Length > 1)
                {
                    subMenu = FindMenu(parentMenu.Items, headers[1]);
                    if (subMenu == null)
                    {
                        subMenu = new MenuItem() { Header = headers[1] };
                        parentMenu.Items.Add(subMenu);
                    }
                }

                parentMenu = subMenu;
                if (headers.Length > 2)
                {
                    subMenu = FindMenu(parentMenu.Items, headers[2]);
                    if (subMenu == null)
                    {
                        subMenu = new MenuItem() { Header = headers[2] };
                        parentMenu.Items.Add(subMenu);
                    }
                }

                parentMenu = subMenu;
                if (headers.Length > 3)
                {
                    subMenu = FindMenu(parentMenu.Items, headers[3]);
                    if (subMenu == null)
                    {
                        subMenu = new MenuItem() { Header = headers[3] };
                        parentMenu.Items.Add(subMenu);
                    }
                }

                parentMenu = subMenu;
                // add the function under its parent menu
                if (parentMenu != null)
                {
                    // add menu item of te function, Note: replace underscore to disable Windows underline feature in menu
                    var funcMenu = new MenuItem() { Header = func.Name.Replace("_", "__"), Tag = func };
                    funcMenu.Click += OnFunctionSelected;
                    parentMenu.Items.Add(funcMenu);
                }
            }

            // retrun the menu
            return rootMenu;
        }

        /// <summary>
        /// Find menu item in menu items list
        /// </summary>
        /// <param name="items">Items in a node</param>
        /// <param name="title">Title of menu to find</param>
        /// <returns>Return child node if find it otherwise null</returns>
        private MenuItem FindMenu(ItemCollection items, string title)
        {
            MenuItem menu = null;
            for (int i = 0; i < items.Count && menu == null; i++)
            {
                MenuItem item = items[i] as MenuItem;
                // Every item is assumed to be a MenuItem; function entries have their underscores
                // doubled, so they do not match a category title.
                if (item.Header.ToString() == title)
                {
                    menu = item;
                }
            }
            return menu;
        }

        /// <summary>
        /// Insert a text into the editing textbox.
        /// In the expression textbox the text is inserted at the last caret position,
        /// in a parameter textbox the text replaces the content.
        /// </summary>
        private void InputStringToExpression(string text)
        {
            if (editingTextBox != null)
            {
                // get text of textbox
                string original = editingTextBox.Text;
                string result = "";

                // concact text if current is main textbox
                if (editingTextBox == tbExpression)
                {
                    // adding text with caret index, insert the text just where caret was
                    if (editingTextBoxCaretIndex >= 0)
                    {
                        // The stored caret can be past the end after the text was shortened, for
                        // example by Clear All, so it is clamped to the text length.
                        if (editingTextBoxCaretIndex > original.Length)
                        {
                            editingTextBoxCaretIndex = original.Length;
                        }
                        // Example: with "1+2", caret 1 and text "0" the result is "10+2", and the
                        // caret moves to 2.
                        result = $"{original.Substring(0, editingTextBoxCaretIndex)}{text}{original.Substring(editingTextBoxCaretIndex, original.Length - editingTextBoxCaretIndex)}";
                    }
                    // if no caret position is known, just simple adding text in the tail
                    else
                    {
                        result = $"{original}{text}";
                        editingTextBoxCaretIndex = original.Length;
                    }
                    editingTextBoxCaretIndex += text.Length;
                }
                // or simple replace in parameter editor textbox
                else
                {
                    // A parameter cell holds a single value, so the inserted text replaces its
                    // content.
                    result = text;
                    editingTextBoxCaretIndex = text.Length;
                }

                // set new caret
                editingTextBox.Focus();
                editingTextBox.Text = result;
                editingTextBox.CaretIndex = editingTextBoxCaretIndex;
            }
        }
    }
}
