/*
 * Supplies the About page's bindable text and its email command. The constructor fills in the
 * title, a multi-paragraph description and a footer, and each property setter goes through Prism's
 * SetProperty so bound views see changes. The email command is created on first access and then
 * reused.
 */
using System;

using Prism.Commands;
using Prism.Mvvm;

using Xamarin.Essentials;

namespace TimeYourBites.ViewModels
{
    public class AboutPageViewModel : BindableBase
    {
        public AboutPageViewModel()
        {
            Title = "Time Your Bites!";
            // Paragraphs are separated by two Environment.NewLine values, which leaves a blank
            // line between them on whichever platform the app runs.
            Description = "Time Your Bites! is an app designed to help you eat slower. Studies have shown that eating slower helps you to eat less and aids in digestion. Most studies recommend 20 - 40 chews per bite. This app seek to help you attain that goal by setting a timer to go off when it's time to take a bite. "
                + Environment.NewLine + Environment.NewLine
                + "Do this by going to the settings and set how many bites you want to limit your meal to and how long you want to wait between bites. You can choose to enable a vibration (if you want to be discrete) or a sound when it's time to take another bite."
                + Environment.NewLine + Environment.NewLine
                + "Welcome to Time Your Bites version 3.0! This is a complete redesign of the older version. If you come across any errors or if you have any suggestions on how to improve this app, feel free to email me at contact@mealapps.example"
                + Environment.NewLine + Environment.NewLine
                + "The latest version has a Stats menu that shows charts and graphs of your data. This is still a work in progress, but I figured I'd give everyone the option to view their eating data. This data is saved entirely on your device. No data is shared with us or anybody else. This may change in the future because we will eventually want to save the data online so that you won't lose data if you migrate to a new device.";
            Footer = "Copyright © 2020 Alex Sample";
        }

        #region Public Properties

        /// <summary>
        /// The command is built on the first read and cached in _openEmailCommand, so later reads
        /// return the same instance. Launcher.TryOpenAsync returns a bool saying whether the mailto
        /// link could be opened, and the lambda discards that result.
        /// </summary>
        public System.Windows.Input.ICommand OpenEmailCommand =>
            _openEmailCommand
            ?? (_openEmailCommand = new DelegateCommand(async () => await Launcher.TryOpenAsync(new Uri("mailto:contact@mealapps.example"))));

        /// <summary>
        /// SetProperty only stores the value and raises PropertyChanged when the new value differs
        /// from the stored one.
        /// </summary>
        public string Title { get => _title; set => SetProperty(ref _title, value); }

        public string Description { get => _description; set => SetProperty(ref _description, value); }

        public string Footer { get => _footer; set => SetProperty(ref _footer, value); }

        #endregion

        #region Private Members

        private System.Windows.Input.ICommand _openEmailCommand;
        private string _title;
        private string _description;
        private string _footer;

        #endregion
    }
}
