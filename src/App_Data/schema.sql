-- The site's database (PostgreSQL), as the EF model in Models/DBEntities3.* maps it.
CREATE TABLE admin (id serial PRIMARY KEY, name text, address text, phno text, email text);
CREATE TABLE admin_user ("Id" serial PRIMARY KEY, pwd text, info_id int REFERENCES admin (id));
CREATE TABLE place ("Id" serial PRIMARY KEY, name text);
CREATE TABLE tour ("Id" serial PRIMARY KEY, name text, st_date timestamp, end_date timestamp, price float8, places int);
CREATE TABLE tour_places (id serial PRIMARY KEY, place_id int REFERENCES place ("Id"), tour_id int REFERENCES tour ("Id"));
ALTER TABLE tour ADD FOREIGN KEY (places) REFERENCES tour_places (id);
CREATE TABLE client (id serial PRIMARY KEY, name text, address text, phno text, tour_id int REFERENCES tour ("Id"), email text);
CREATE TABLE client_user ("Id" serial PRIMARY KEY, username text, pwd text, info_id int REFERENCES client (id));

INSERT INTO admin (name, address, phno, email) VALUES ('Admin', '', '', '');
INSERT INTO admin_user (pwd, info_id) VALUES ('admin', 1);
