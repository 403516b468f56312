namespace zalveNix { public class FormNoteDataFromExcel : System.Windows.Forms.Form { } }
