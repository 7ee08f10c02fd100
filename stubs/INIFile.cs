// Platzhalter für Valdalix.IO.ConfigFiles.INIFile, die Einstellungsbibliothek des Herstellers (in keiner
// Paketquelle zu haben): nur die Member, die ShutdowNer aufruft, aus ihren Aufrufern geschrieben.
using System;
using System.Collections.Generic;
using System.IO;

namespace Valdalix.IO.ConfigFiles
{
    /// <summary>
    /// Liest und schreibt Werte einer INI-Datei. Abschnitte und Schlüssel werden ohne Rücksicht auf
    /// Groß- und Kleinschreibung gefunden; jede andere Zeile (Kommentare, Reihenfolge) bleibt erhalten.
    /// </summary>
    class INIFile
    {
        private readonly string _Path;

        /// <param name="path">Pfad der INI-Datei</param>
        /// <param name="flag">Alle Aufrufer übergeben false; er wird nicht ausgewertet.</param>
        internal INIFile(string path, bool flag)
        {
            _Path = path;
        }

        /// <summary>
        /// Gibt den Wert zurück, bei toLower in Kleinbuchstaben; null, wenn Datei, Abschnitt oder Schlüssel fehlen.
        /// </summary>
        internal string GetValue(string section, string key, bool toLower)
        {
            List<string> lines = Read();
            int end;
            int i = Find(lines, section, key, out end);
            if (i < 0) return null;

            string value = lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
            return toLower ? value.ToLower() : value;
        }

        /// <summary>
        /// Schreibt den Wert sofort in die Datei: ersetzt die Zeile des Schlüssels, hängt ihn sonst ans Ende
        /// seines Abschnitts oder den Abschnitt ans Ende der Datei.
        /// </summary>
        /// <param name="flag">Alle Aufrufer übergeben false; er wird nicht ausgewertet.</param>
        internal void SetValue(string section, string key, string value, bool flag)
        {
            List<string> lines = Read();
            string entry = key + "=" + value;
            int end;
            int i = Find(lines, section, key, out end);

            if (i >= 0) lines[i] = entry;
            else if (end >= 0) lines.Insert(end, entry);
            else
            {
                if (lines.Count > 0 && lines[lines.Count - 1].Trim().Length > 0) lines.Add("");
                lines.Add("[" + section + "]");
                lines.Add(entry);
            }
            File.WriteAllLines(_Path, lines);
        }

        private List<string> Read()
        {
            return File.Exists(_Path) ? new List<string>(File.ReadAllLines(_Path)) : new List<string>();
        }

        /// <summary>
        /// Gibt die Zeile des Schlüssels im Abschnitt zurück, -1 wenn er fehlt. end ist die Zeile nach dem
        /// letzten nicht leeren Eintrag des Abschnitts, -1 wenn der Abschnitt fehlt.
        /// </summary>
        private static int Find(List<string> lines, string section, string key, out int end)
        {
            string current = null;
            end = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string text = lines[i].Trim();
                if (text.StartsWith("[") && text.EndsWith("]")) current = text.Substring(1, text.Length - 2).Trim();
                else if (!Same(current, section) || text.Length == 0) continue;
                else if (IsKey(text, key)) return i;

                if (Same(current, section)) end = i + 1;
            }
            return -1;
        }

        private static bool IsKey(string text, string key)
        {
            int eq = text.IndexOf('=');
            return eq > 0 && Same(text.Substring(0, eq).Trim(), key);
        }

        private static bool Same(string a, string b)
        {
            return a != null && string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }
}
