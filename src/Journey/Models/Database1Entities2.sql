CREATE TABLE IF NOT EXISTS "TourPLaces" ("TPId" serial PRIMARY KEY, "TPName" text, "Date" text, "Time" text, "Duration" text, "Amount" text);
CREATE TABLE IF NOT EXISTS "Reservations" ("RId" serial PRIMARY KEY, "Name" text, "Address" text, "ContactNo" text, "CNIC" text, "Email" text, "TPId" integer NOT NULL);
CREATE TABLE IF NOT EXISTS "Admins" ("Id" serial PRIMARY KEY, "AdminName" text, "Password" text);
CREATE TABLE IF NOT EXISTS "Galleries" ("Id" serial PRIMARY KEY, "Images" text);
CREATE TABLE IF NOT EXISTS "Sliders" ("Id" serial PRIMARY KEY, "Images" text);
