/*
 * Holds one schedule entry: the Event it shows, the ContentPage it belongs to, and display fields
 * for status, icons, messages, title, description, due date and duration. The long constructor
 * fills all of these. The short one sets only e and context, leaving the rest at defaults: null,
 * zero or DateTime.MinValue. MessageView and ActionView are set by neither constructor.
 */
using System;
using Xamarin.Forms;
using App5.Modele;

namespace Cards
{
    public class CardHarmonogram
    {
        /// <summary>
        /// CardViewHarmonogram reads topic, trainer, room and time_duration from this event, so it
        /// must be non-null before a view is built.
        /// </summary>
        public Event e;
        public ContentPage context;
        
        public CardHarmonogram(ContentPage context,Event e, 
            CardStatus status, FileImageSource statusMessageFileSource, FileImageSource actionMessageFileSource,
            string actionMessage, string statusMessage, string title, string description,DateTime dueDate, int dirationInMinutes)
        {
            this.context = context;
            this.e = e;
            Status = status;
            StatusMessageFileSource = statusMessageFileSource;
            ActionMessageFileSource = actionMessageFileSource;
            ActionMessage = actionMessage;
            StatusMessage = statusMessage;
            Title = title;
            Description = description;
            DueDate = dueDate;
            DirationInMinutes = dirationInMinutes;
           
        }

        public CardHarmonogram(ContentPage context, Event e)
        {
            this.e = e;
            this.context = context;
        }

        public CardStatus Status
        {
            get;set;
        }
        public FileImageSource StatusMessageFileSource { get; set; }   
        public string StatusMessage { get; set; }
        public FileImageSource ActionMessageFileSource { get; set; }   
        public string ActionMessage { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public ContentView MessageView { get; set; }  
        public ContentView ActionView { get; set; }
        public DateTime DueDate { get; set; }
        public int DirationInMinutes { get; set; }
    }
}
